/*
 * Collects timing lines in memory and writes them to a log file on Exit. Start must run first,
 * because it sets the log path and starts the main stopwatch. Current logs elapsed time on that
 * stopwatch. Begin and End time a named section and are matched by message text. Exit writes lines
 * in the order they were recorded.
 */
using Talretec.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Talretec.Util
{
    public sealed class Profiler
    {
        private static Profiler s_Instance;

        public static Profiler Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new Profiler();
                }

                return s_Instance;
            }
        }

        private Stopwatch mainWatch = new Stopwatch();

        private List<Data> datas = new List<Data>();
        private Dictionary<string, Data> stopwatchs = new Dictionary<string, Data>();

        private int addingTicks = 0;

        private string pathName;

        private Profiler()
        {
        }

        public void Start(string appName)
        {
            if (string.IsNullOrEmpty(appName))
            {
                appName = "temp";
            }

            string pathName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            pathName += "\\Talretec\\Profiler\\";
            // The name is appName, an underscore, the local start time to the second, and .log.
            this.pathName = pathName + appName + "_" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".log";

            DirectoryInfo directory = new DirectoryInfo(System.IO.Path.GetDirectoryName(this.pathName));
            if (directory.Exists == false)
            {
                directory.Create();
            }

            mainWatch.Start();
        }

        public void Exit()
        {
            mainWatch.Stop();

            // Needs the pathName set by Start; without it StreamWriter receives null and throws.
            using (StreamWriter writer = new StreamWriter(pathName))
            {
                foreach (Data data in datas)
                {
                    Write(writer, data);
                }
            }
        }

        private void Write(StreamWriter writer, Data data)
        {
            string indent = "";
            if (data.depth == 0)
            {
                indent = "";
            }
            else
            {
                for (int i = 0; i < data.depth; ++i)
                {
                    indent += "    ";
                }
            }

            // Indent is four spaces per depth level. Milliseconds are shown as seconds,
            // right-aligned in 8 characters with 4 decimals, so 1234 ms prints as "  1.2340".
            writer.WriteLine(string.Format("{0}[{1, 8:f4}초] {2}", indent, data.milisecond / 1000.0, data.message));
        }

        private class Data
        {
            public int depth;
            public Stopwatch stopwatch;
            public long milisecond;
            public string message;
        }

        public void AddTicksToMainWatch(int ticks)
        {
            this.addingTicks += ticks;
        }

        public void Current(string msg)
        {
            Data data = new Data();
            data.depth = 0;
            // addingTicks is added directly to the millisecond count.
            data.milisecond = mainWatch.ElapsedMilliseconds + this.addingTicks;
            data.message = "[누적시간] " + msg;

            datas.Add(data);
        }

        public void Begin(string msg)
        {
            Data data = new Data();
            data.depth = 1;
            data.message = "[호출시간] " + msg;

            data.stopwatch = new Stopwatch();
            data.stopwatch.Start();

            // Dictionary.Add throws if a section with the same message is still open.
            stopwatchs.Add(msg, data);
            // The record is added now so its line keeps its start position; its milisecond stays 0
            // until End.
            datas.Add(data);
        }

        public void End(string msg)
        {
            if (stopwatchs.Count == 0)
            {
                return;
            }

            // Throws KeyNotFoundException when msg has no open section, unless no sections are
            // open at all.
            Data data = stopwatchs[msg];
            data.stopwatch.Stop();
            data.milisecond = data.stopwatch.ElapsedMilliseconds;

            stopwatchs.Remove(msg);
        }
    }
}
