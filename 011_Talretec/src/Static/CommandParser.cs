using System;
using System.Collections.Generic;

namespace Talretec.Static
{
    /// <summary>
    /// Reads a program's command line. A switch starts with '/' or '-' (case does not matter) and
    /// chooses the shell command; the other arguments are file paths, except after /pt, where the
    /// arguments after the file are the printer, its driver and its port. With paths and no
    /// command the files are opened. A program's parser (HslCommandParser) adds its own switches
    /// and hands the rest to ParseCommandLineParam.
    /// </summary>
    public class CommandParser : IDisposable
    {
        /// <summary>
        /// The command codes; a program's own codes start at 16. FileNone and Normal are the same
        /// plain start.
        /// </summary>
        public enum ShellCommandType
        {
            FileNone = 0,
            Normal = 0,
            FileOpen = 1,
            FilePrint = 2,
            FilePrintTo = 3,
            FileNew = 4,
            Exit = 5,
            FileDDE = 6,
            FileTempleteOpen = 7,
            appEmbedded = 8,
            appAutomated = 9,
            AppRegister = 10,
            AppUnregister = 11,
            FileVfs = 12,
            FilePrintToFile = 13
        }

        private List<string> sourcePaths = new List<string>();
        private List<string> printerArgs = new List<string>();
        private bool disposed;

        public ShellCommandType ShellCommand { get; protected set; }

        /// <summary>
        /// The first file path of the command line, or null.
        /// </summary>
        public string SourcePath
        {
            get { return sourcePaths.Count > 0 ? sourcePaths[0] : null; }
        }

        public string[] SourcePaths
        {
            get { return sourcePaths.ToArray(); }
        }

        /// <summary>
        /// For /pt: the printer, driver and port named after the file.
        /// </summary>
        public string PrinterName
        {
            get { return printerArgs.Count > 0 ? printerArgs[0] : null; }
        }

        public string PrinterDriver
        {
            get { return printerArgs.Count > 1 ? printerArgs[1] : null; }
        }

        public string PrinterPort
        {
            get { return printerArgs.Count > 2 ? printerArgs[2] : null; }
        }

        /// <summary>
        /// A print started from the shell (/p, /pt) prints with the document's own settings,
        /// without the print dialog.
        /// </summary>
        public bool PrintDefaultSetting
        {
            get
            {
                return ShellCommand == ShellCommandType.FilePrint || ShellCommand == ShellCommandType.FilePrintTo;
            }
        }

        /// <summary>
        /// Set by /xl: the spreadsheet is asked for in its Excel-compatible automation mode.
        /// </summary>
        public bool IsXlMode { get; protected set; }

        /// <summary>
        /// The splash screen is left out when the program starts without a window of its own:
        /// embedded, automated, printing, registering or closing.
        /// </summary>
        public bool ShowLogo
        {
            get
            {
                switch (ShellCommand)
                {
                    case ShellCommandType.appEmbedded:
                    case ShellCommandType.appAutomated:
                    case ShellCommandType.FilePrint:
                    case ShellCommandType.FilePrintTo:
                    case ShellCommandType.FilePrintToFile:
                    case ShellCommandType.AppRegister:
                    case ShellCommandType.AppUnregister:
                    case ShellCommandType.Exit:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Whether this start is handed to a copy of the program that is already running (plain
        /// starts, opening and new documents) rather than run in a process of its own.
        /// </summary>
        public bool IsSingleProcessType()
        {
            switch (ShellCommand)
            {
                case ShellCommandType.FileNone:
                case ShellCommandType.FileOpen:
                case ShellCommandType.FileNew:
                case ShellCommandType.FileDDE:
                case ShellCommandType.FileTempleteOpen:
                case ShellCommandType.FileVfs:
                    return true;
                default:
                    return false;
            }
        }

        public virtual void ExecuteParsing(string[] args)
        {
            if (args == null)
                return;

            foreach (string arg in args)
            {
                if (string.IsNullOrEmpty(arg))
                    continue;

                if (arg[0] == '/' || arg[0] == '-')
                {
                    ParseCommandLineParam(arg.Substring(1).ToLower());
                }
                else if (ShellCommand == ShellCommandType.FilePrintTo && sourcePaths.Count > 0)
                {
                    printerArgs.Add(arg);
                }
                else
                {
                    sourcePaths.Add(arg);
                    if (ShellCommand == ShellCommandType.FileNone)
                        ShellCommand = ShellCommandType.FileOpen;
                }
            }
        }

        /// <summary>
        /// Sets ShellCommand from one switch, given without its '/' or '-' and in lower case. An
        /// unknown switch leaves the command as it was.
        /// </summary>
        protected void ParseCommandLineParam(string param)
        {
            switch (param)
            {
                case "o":
                case "open":
                    ShellCommand = ShellCommandType.FileOpen;
                    break;
                case "n":
                case "new":
                    ShellCommand = ShellCommandType.FileNew;
                    break;
                case "p":
                case "print":
                    ShellCommand = ShellCommandType.FilePrint;
                    break;
                case "pt":
                case "printto":
                    ShellCommand = ShellCommandType.FilePrintTo;
                    break;
                case "printtofile":
                    ShellCommand = ShellCommandType.FilePrintToFile;
                    break;
                case "dde":
                    ShellCommand = ShellCommandType.FileDDE;
                    break;
                case "t":
                case "template":
                    ShellCommand = ShellCommandType.FileTempleteOpen;
                    break;
                case "vfs":
                    ShellCommand = ShellCommandType.FileVfs;
                    break;
                case "embedding":
                    ShellCommand = ShellCommandType.appEmbedded;
                    break;
                case "automation":
                    ShellCommand = ShellCommandType.appAutomated;
                    break;
                case "xl":
                    IsXlMode = true;
                    break;
                case "regserver":
                    ShellCommand = ShellCommandType.AppRegister;
                    break;
                case "unregserver":
                    ShellCommand = ShellCommandType.AppUnregister;
                    break;
                case "exit":
                    ShellCommand = ShellCommandType.Exit;
                    break;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                sourcePaths.Clear();
                printerArgs.Clear();
            }
            disposed = true;
        }
    }
}
