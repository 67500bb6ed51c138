/*
 * Runs ValidateFile against a small schema set written to a fresh temporary directory. The set is
 * an object schema that requires a name whose type comes by $ref from name.json beside it, plus a
 * valid and an invalid document. Each outcome is read from result.txt, which the tests expect in
 * the same directory as the checked data, and from the static ValidateCount. The constructor
 * resets that count, so every test starts at zero.
 */
using System;
using System.IO;
using Talretec.Json.Validator;
using Xunit;

namespace JsonValidator.Tests
{
    /// <summary>
    /// TalretecJsonValidator.ValidateFile against a schema whose $ref names a file beside it. One
    /// class, so the shared ValidateCount is never changed by two tests at once.
    /// </summary>
    public class JsonValidatorTests : IDisposable
    {
        /// <summary>
        /// A GUID-based name per instance, so tests never share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "validator-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _schema;
        private readonly string _valid;
        private readonly string _invalid;

        public JsonValidatorTests()
        {
            Directory.CreateDirectory(_dir);
            // The referenced schema is written first. name.json requires a non-empty string, which
            // is why the empty name in invalid.json fails.
            File.WriteAllText(Path.Combine(_dir, "name.json"), "{ \"type\": \"string\", \"minLength\": 1 }");
            _schema = Write("schema.json", "{ \"type\": \"object\", \"required\": [\"name\"], \"properties\": { \"name\": { \"$ref\": \"name.json\" } } }");
            _valid = Write("valid.json", "{ \"name\": \"slide\" }");
            _invalid = Write("invalid.json", "{ \"name\": \"\" }");
            // ValidateCount is static, so this reset is what keeps one test's calls from showing
            // in another's count.
            TalretecJsonValidator.ValidateCount = 0;
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Read afresh on each access; throws if no log was written.
        /// </summary>
        private string Log => File.ReadAllText(Path.Combine(_dir, "result.txt"));

        [Fact]
        public void ValidFile_IsValidAndLogged()
        {
            Assert.True(new TalretecJsonValidator().ValidateFile(_schema, _valid));
            Assert.Contains("Json Validate: Valid", Log);
        }

        [Fact]
        public void InvalidFile_IsInvalidAndLogged()
        {
            Assert.False(new TalretecJsonValidator().ValidateFile(_schema, _invalid));
            Assert.Contains("Json Validate: InValid", Log);
        }

        [Fact]
        public void MalformedFile_FailsAndStillCounts()
        {
            string broken = Write("broken.json", "{ \"name\": ");

            Assert.False(new TalretecJsonValidator().ValidateFile(_schema, broken));
            // Unparseable data still counts as one validation.
            Assert.Equal(1, TalretecJsonValidator.ValidateCount);
            Assert.Contains("Fail: Read All Text Json", Log);
        }

        [Fact]
        public void BareFileNames_AreValidAndLoggedBesideTheData()
        {
            string cwd = Environment.CurrentDirectory;
            // Bare names resolve against the process-wide current directory, so it is restored in
            // finally even when the assertion throws.
            Environment.CurrentDirectory = _dir;
            try
            {
                Assert.True(new TalretecJsonValidator().ValidateFile("schema.json", "valid.json"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            Assert.Contains("Json Validate: Valid", Log);
        }

        [Fact]
        public void MissingSchema_FailsAndIsLogged()
        {
            Assert.False(new TalretecJsonValidator().ValidateFile(Path.Combine(_dir, "none.json"), _valid));
            Assert.Contains("Fail: Read All Text Schema", Log);
        }

        [Fact]
        public void EmptyArgument_FailsWithoutLogOrCount()
        {
            Assert.False(new TalretecJsonValidator().ValidateFile("", _valid));
            // An empty argument fails before anything is logged or counted.
            Assert.False(File.Exists(Path.Combine(_dir, "result.txt")));
            Assert.Equal(0, TalretecJsonValidator.ValidateCount);
        }

        [Fact]
        public void FreeLimit_AllowsThousandChecksThenRefuses()
        {
            var validator = new TalretecJsonValidator();
            // Starting at 999, the first call is the thousandth and passes. The next is refused,
            // and the count stays at 1000, so a refused call is not counted.
            TalretecJsonValidator.ValidateCount = 999;

            Assert.True(validator.ValidateFile(_schema, _valid));
            Assert.False(validator.ValidateFile(_schema, _valid));
            Assert.Equal(1000, TalretecJsonValidator.ValidateCount);
            Assert.Contains("Fail: ", Log);
        }
    }
}
