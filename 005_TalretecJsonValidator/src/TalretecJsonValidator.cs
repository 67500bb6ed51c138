/*
 * Validates a JSON file against a JSON Schema file with Json.NET Schema and appends a report to
 * result.txt in the JSON file's folder. ValidateFile reads the schema, loads it with a URL
 * resolver and a base URI, then reads and parses the JSON and checks it against the schema,
 * logging each step to both Trace and the report. A failure in reading or parsing writes the
 * exception and a Fail line to the report and returns false. A process-wide counter caps how many
 * calls go on to validate.
 */
namespace Talretec.Json.Validator
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Schema;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    public class TalretecJsonValidator
    {
        /// <summary>
        /// Shared by all instances for the life of the process; it counts every call that gets past
        /// the cap check, whether that call then succeeds or fails.
        /// </summary>
        public static int ValidateCount = 0;

        /// <summary>
        /// Returns true only when both files load and the JSON satisfies the schema; a null or
        /// empty path returns false before any report is written.
        /// </summary>
        public bool ValidateFile(string schemaFile, string jsonFile)
        {
            System.Diagnostics.Trace.WriteLine("ValidateFile");

            if (string.IsNullOrEmpty(schemaFile) || string.IsNullOrEmpty(jsonFile))
            {
                return false;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("{0}, {1}", schemaFile, jsonFile));

            // The report sits beside the JSON file and is appended to, so repeated calls build up
            // entries; for "data/a.json" it is "data/result.txt", resolved from the full path.
            string resultfile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(jsonFile)), "result.txt");
            bool result = false;

            using (StreamWriter sw = File.AppendText(resultfile))
            {
                // With the count at 999 the check passes and the count becomes 1000; the next call
                // sees 1000 and is refused, so at most 1000 calls per process reach validation.
                // Returning here still closes the writer through the using block.
                if(TalretecJsonValidator.ValidateCount > 999)
                {
                    sw.WriteLine("Fail: 더이상 Validation 처리 불가능 : 무료버전에서 처리가능한 횟수를 넘어감");
                    return false;
                }

                TalretecJsonValidator.ValidateCount++;

                // validate file
                sw.WriteLine(string.Format("Read All Text Schema: {0}", schemaFile));
                string schemaBaseUrl;
                StreamReader schemaStream;
                try
                {
                    // The trailing backslash makes the Uri name a directory, so relative $ref
                    // paths in the schema resolve inside the schema's own folder rather than its
                    // parent.
                    schemaBaseUrl = Path.GetDirectoryName(Path.GetFullPath(schemaFile)) + "\\";
                    schemaStream = new StreamReader(schemaFile);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    sw.WriteLine(ex);
                    sw.WriteLine("Fail: Read All Text Schema");

                    return false;
                }

                using (var reader = new JsonTextReader(schemaStream))
                {
                    // Lets the loader fetch schemas that the main schema references by URL or file
                    // path.
                    JSchemaUrlResolver resolver = new JSchemaUrlResolver();
                    JSchema schema = null;
                    try
                    {
                        schema = JSchema.Load(reader, new JSchemaReaderSettings
                        {
                            Resolver = resolver,
                            BaseUri = new Uri(schemaBaseUrl)
                        });
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                        sw.WriteLine(ex);
                        sw.WriteLine("Fail: Read All Text Schema");

                        return false;
                    }

                    sw.WriteLine(string.Format("Read All Text Json: {0}", jsonFile));
                    string fileText = string.Empty;
                    try
                    {
                        fileText = File.ReadAllText(jsonFile);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                        sw.WriteLine(ex);
                        sw.WriteLine("Fail: Read All Text Json");

                        return false;
                    }

                    JToken token = null;
                    try
                    {
                        // Throws on malformed JSON, which is reported with the same Fail line as a
                        // read error.
                        token = JToken.Parse(fileText);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                        sw.WriteLine(ex);
                        sw.WriteLine("Fail: Read All Text Json");

                        return false;
                    }


                    System.Diagnostics.Trace.WriteLine("Validate ------------------");
                    try
                    {
                        IList<string> messages;
                        // Collects every violation message rather than stopping at the first; each
                        // one is written on its own line below.
                        if (token.IsValid(schema, out messages))
                        {
                            result = true;
                        }
                        else
                        {
                            StringBuilder strBuild = new StringBuilder();
                            foreach (string message in messages)
                            {
                                strBuild.Append(message);
                                strBuild.AppendLine();
                            }

                            string errorMessage = strBuild.ToString();

                            System.Diagnostics.Trace.WriteLine(string.Format("Json Validate: {0}", errorMessage));

                            if (sw != null)
                            {
                                sw.WriteLine(string.Format("Json Validate: {0}", errorMessage));
                            }

                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                        sw.WriteLine(ex);
                        sw.WriteLine("Fail: Json Validate");
                    }
                }

                // Every call that reaches this point writes a status line and a separator, which
                // keeps successive entries in the report apart.
                if (result)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("Json Validate: Valid"));

                    if (sw != null)
                    {
                        sw.WriteLine(string.Format("Json Validate: Valid"));
                        sw.WriteLine("----------------------------------------------");
                        sw.WriteLine();
                    }
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("Json Validate: InValid"));
                    if (sw != null)
                    {
                        sw.WriteLine(string.Format("Json Validate: InValid"));
                        sw.WriteLine("----------------------------------------------");
                        sw.WriteLine();
                    }
                }
            }

            return result;
        }
    }
}
