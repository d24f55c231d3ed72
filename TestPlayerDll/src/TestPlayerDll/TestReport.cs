using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Net;

namespace TestPlayerDll
{
    /// <summary>
    /// lowest level entry, base for other log entries
    /// </summary>
    [XmlInclude( typeof( LogPerf ) )]
    [XmlInclude( typeof( LogFunc ) )]
    [XmlInclude( typeof( LogException ) )]
    public class LogEntry
    {
        /// <summary>
        /// Local time from DateTime.Now, so merged reports from several machines in different zones
        /// are not directly comparable.
        /// </summary>
        public DateTime Time;
        public string Text;

        public LogEntry( string text )
        {
            Time = DateTime.Now;
            Text = text;
        }
        /// <summary>
        /// Parameterless constructors are needed by XmlSerializer; entries loaded from XML get Time
        /// and Text from the file.
        /// </summary>
        public LogEntry()
        {
        }
    }

    /// <summary>
    /// denotes a function called
    /// </summary>
    public class LogFunc : LogEntry
    {
        public LogFunc( string text ): base(text)
        {
        }
        public LogFunc()
        {
        }
    }

    /// <summary>
    /// measures duration of some operation
    /// </summary>
    public class LogPerf : LogEntry
    {
        public double Duration;
        public LogPerf( double duration, string text ): base(text)
        {
            Duration = duration;
        }
        public LogPerf()
        {
        }
    }

    /// <summary>
    /// logs exception during test execution
    /// </summary>
    public class LogException : LogEntry
    {
        public LogException( string text )
            : base( text )
        {
        }
        public LogException()
        {
        }
    }

    /// <summary>
    /// aggregated summary for PerfLog x multiple logs for machine and for all machines compare
    /// </summary>
    public class LogPerfSummary
    {
        public string Name;
        public int Count;
        /// <summary>
        /// Start at the opposite extremes so the first sample always replaces them; a summary with
        /// no samples shows these extremes.
        /// </summary>
        public double Min = Double.MaxValue;
        public double Max = Double.MinValue;
        public double Average;
        public double StdDev;

        #region summary representation as data grid view strings
        public string dgvName { get{ return Name; } }
        public string dgvCount { get{ return Count.ToString(); } }
        public string dgvMin { get { return string.Format( "{0:F2}", Min ); } }
        public string dgvMax { get { return string.Format( "{0:F2}", Max ); } }
        public string dgvAverage { get { return string.Format( "{0:F2}", Average ); } }
        public string dgvStdDev { get { return string.Format( "{0:F2}", StdDev ); } }
        #endregion
    }

    /// <summary>
    /// complete test report. keeps list of log entries and performance summary. can save/load itself.
    /// </summary>
    public class TestReport
    {
        public string Name;
        public string Host;         // machine name
        public List<LogEntry> Log = new List<LogEntry>();
        public List<LogPerfSummary> PerfSummary = new List<LogPerfSummary>();

        public TestReport( string name )
        {
            Name = name;
            Host = Dns.GetHostName();
        }
        /// <summary>
        /// Used by XmlSerializer when loading; Host and Name then come from the file, not from the
        /// current machine.
        /// </summary>
        public TestReport()
        {
        }
        /// <summary>
        /// save test report as xml file, host name appended to file name
        /// </summary>
        /// <param name="path"></param>
        public void SaveToFile( string path )
        {
            // build statistics summary and save into xml too
            BuildSummary();

            // get rid of xml extension
            if( path.IndexOf( ".XML", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                path = path.Remove( path.Length - ".XML".Length );

            // append host to report name
            path += "." + Host + ".XML";

            // TestReport serializes a List of LogEntry, so every subclass stored in Log must be
            // listed in XmlInclude on LogEntry or serialization fails.
            XmlSerializer s = new XmlSerializer( typeof(TestReport) );

            // StreamWriter overwrites any existing file of the same name.
            using( TextWriter w = new StreamWriter( path ) )
            {
                s.Serialize( w, this );
            }
        }

        /// <summary>
        /// load saved test report
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static TestReport FromXmlFile( string path )
        {
            TestReport report = null;

            XmlSerializer s = new XmlSerializer( typeof( TestReport ) );

            // The file must have been written by SaveToFile or match its layout, including the
            // host suffix in the name.
            TextReader r = new StreamReader( path );

            report = (TestReport)s.Deserialize( r );

            r.Close();

            return report;
        }

        /// <summary>
        /// shortcuts for logging
        /// </summary>
        public void LogPerf( double duration, string text )
        {
            Log.Add( new LogPerf( duration, text ) );
        }
        public void LogFunc( string text )
        {
            Log.Add( new LogFunc( text ) );
        }
        public void LogException( string text )
        {
            Log.Add( new LogException( text ) );
        }

        /// <summary>
        /// combine two reports into one. copy all log nodes.
        /// </summary>
        /// <param name="other"></param>
        public void Append( TestReport other )
        {
            // Only log entries are copied, and they are the same objects as in the other report;
            // its PerfSummary is ignored until BuildSummary runs again.
            Log.AddRange( other.Log );
        }

        /// <summary>
        /// calculate statistics for log, store as a report also
        /// </summary>
        public void BuildSummary()
        {
            // Durations are grouped by exact Text, so entries differing in case or spacing give
            // separate summary rows.
            Dictionary<string, List<double> > hist = new Dictionary<string,List<double>>();

            // make histograms of perf times
            foreach( LogEntry e in Log )
            {
                if( e is LogPerf )
                {
                    LogPerf p = (LogPerf)e;
                    if( !hist.ContainsKey( p.Text ) ) hist[p.Text] = new List<double>();
                    hist[p.Text].Add( p.Duration );
                }
            }

            // Clearing first means calling this again rebuilds the summary from the current log
            // instead of adding duplicate rows.
            PerfSummary.Clear();

            // find parameters
            foreach( string key in hist.Keys )
            {
                double sum = 0, sum2 = 0;
                int count = hist[key].Count;
                double min = Double.MaxValue;
                double max = Double.MinValue;

                foreach( double x in hist[key] )
                {
                    double v = x;
                    sum += v;
                    sum2 += v * v;
                    if( v < min ) min = v;
                    if( v > max ) max = v;
                }

                // The count is never zero here, since each key gets a list only when a first
                // duration is added.
                double average = sum / count;
                // Population variance as E[x²] - mean², clamped at 0 because rounding can push it
                // slightly negative for near-equal samples. Example: 2,4 gives sum2/count 10,
                // mean² 9, deviation 1.
                double rms = Math.Sqrt( Math.Max( 0, sum2 / count - average * average ) ); 
            
                LogPerfSummary s = new LogPerfSummary();
                s.Average = average;
                s.Count = count;
                s.Max = max;
                s.Min = min;
                s.StdDev = rms;
                s.Name = key;
                PerfSummary.Add( s );
            }
        }

    }

}
