// Stand-in for the Newtonsoft.Json.Schema members that 005 calls, handing the work to NJsonSchema.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using NJsonSchema.Generation;
using NJsonSchemaDocument = NJsonSchema.JsonSchema;

namespace Newtonsoft.Json.Schema
{
    /// <summary>A JSON schema, read and checked by NJsonSchema.</summary>
    public class JSchema
    {
        internal NJsonSchemaDocument Schema { get; private set; }

        /// <summary>
        /// Reads a schema. A relative $ref is looked up, through the settings' resolver, in the
        /// folder that BaseUri names.
        /// </summary>
        public static JSchema Load(JsonReader reader, JSchemaReaderSettings settings)
        {
            string json = JToken.ReadFrom(reader).ToString();
            // NJsonSchema resolves relative file references against the folder of this path.
            string documentPath = settings.BaseUri?.LocalPath;
            var schema = settings.Resolver != null
                ? NJsonSchemaDocument.FromJsonAsync(json, documentPath, settings.Resolver.CreateReferenceResolver)
                : NJsonSchemaDocument.FromJsonAsync(json, documentPath);

            return new JSchema { Schema = schema.GetAwaiter().GetResult() };
        }
    }

    /// <summary>How JSchema.Load reads a schema.</summary>
    public class JSchemaReaderSettings
    {
        public JSchemaUrlResolver Resolver { get; set; }

        public Uri BaseUri { get; set; }
    }

    /// <summary>Resolves references to other schema files and URLs.</summary>
    public class JSchemaUrlResolver
    {
        internal JsonReferenceResolver CreateReferenceResolver(NJsonSchemaDocument schema)
        {
            return JsonReferenceResolver.CreateJsonReferenceResolverFactory(new DefaultTypeNameGenerator())(schema);
        }
    }

    public static class SchemaExtensions
    {
        /// <summary>Validates the token against the schema; each error becomes one message.</summary>
        public static bool IsValid(this JToken source, JSchema schema, out IList<string> errorMessages)
        {
            errorMessages = schema.Schema.Validate(source).Select(error => error.ToString()).ToList();
            return errorMessages.Count == 0;
        }
    }
}
