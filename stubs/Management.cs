// Stand-in for the WMI service off Windows. The instances of a class are the rows of
// $WMI_DATA/<class>.csv, whose first row names the properties; the query's where clause,
// Name='value' terms joined by or, is evaluated with strings compared regardless of case.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        string query;

        public ManagementObjectSearcher(string scope, string query)
        {
            this.query = query;
        }

        public void Dispose() { }

        public ManagementObjectCollection Get()
        {
            Match parts = Regex.Match(query, @"from\s+(\w+)\s+where\s+(.*)", RegexOptions.IgnoreCase);
            string[] lines = File.ReadAllLines(Path.Combine(Environment.GetEnvironmentVariable("WMI_DATA"), parts.Groups[1].Value + ".csv"));
            string[] names = lines[0].Split(',');
            IEnumerable<Match> terms = Regex.Matches(parts.Groups[2].Value, @"(\w+)\s*=\s*'([^']*)'").Cast<Match>();
            return new ManagementObjectCollection(lines.Skip(1)
                .Select(line => new ManagementObject(names, line.Split(',')))
                .Where(row => terms.Any(term =>
                    string.Equals((string)row[term.Groups[1].Value], term.Groups[2].Value, StringComparison.OrdinalIgnoreCase))));
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public ManagementObjectCollection(IEnumerable<ManagementObject> rows) : base(rows) { }

        public void Dispose() { }
    }

    public class ManagementObject : Dictionary<string, object>
    {
        public ManagementObject(string[] names, string[] values) : base(StringComparer.OrdinalIgnoreCase)
        {
            for (int i = 0; i < names.Length; i++)
                Add(names[i], values[i]);
        }
    }
}
