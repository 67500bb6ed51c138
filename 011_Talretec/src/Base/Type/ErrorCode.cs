namespace Talretec.Base.Type
{
    /// <summary>
    /// Reason a <see cref="Debug.AssertThrow(bool, ErrorCode)"/> check failed. The exception it
    /// throws carries the code.
    /// </summary>
    public enum ErrorCode
    {
        Unknown,
        Fail,
        E_FAIL,
        E_INVALIDARG,
        E_WIN,
        E_WIN32_FILE_EXISTS,
        Argument,
        InvalidArg,
        InvalidArgument,
        INVALID_ARGUMENT,
        InvalidValue,
        InvalidLogic,
        InvalidOperation,
        Null,
        NullArgument,
        NullReference,
        OutOfRange,
        Overflow,
        DirectoryName,
        FileAlreadyExists,
        FolderNotFound,
        Resource,
        Unsupported,
        Warning
    }
}
