using System;

namespace Talretec.Base.Type
{
    /// <summary>
    /// Checks of the caller's own rules. AssertThrow stays in force in every build; Assert only
    /// reports in a debug build.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Throws when the condition does not hold. The exception's message and its Data["ErrorCode"]
        /// name the code, so the failing rule can be told apart.
        /// </summary>
        public static void AssertThrow(bool condition, ErrorCode code = ErrorCode.Fail)
        {
            if (condition)
                return;

            var exception = new InvalidOperationException("Assertion failed: " + code);
            exception.Data["ErrorCode"] = code;
            throw exception;
        }

        public static void Assert(bool condition)
        {
            System.Diagnostics.Debug.Assert(condition);
        }
    }
}
