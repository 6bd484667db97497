using System;
using System.Collections.Generic;
using System.IO;

namespace EconConsole
{
    /// <summary>
    /// One saved TCP connection.
    /// </summary>
    public class IPrecord
    {
        public string IP;
        public int PORT;
        public string PASSWORD;
    }

    /// <summary>
    /// Saved TCP connections by name, kept in one file in the user's application-data folder,
    /// a line each: name, IP, port and password separated by tabs.
    /// </summary>
    public class IPHistory
    {
        SortedDictionary<string, IPrecord> records = new SortedDictionary<string, IPrecord>();

        static string fileName()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EconConsole.iphistory");
        }

        public void load()
        {
            records.Clear();
            if (!File.Exists(fileName()))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(fileName()))
            {
                string[] parts = line.Split('\t');
                int port;
                if (parts.Length == 4 && int.TryParse(parts[2], out port))
                {
                    add(parts[0], parts[1], port, parts[3]);
                }
            }
        }

        public void save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, IPrecord> r in records)
            {
                lines.Add(r.Key + "\t" + r.Value.IP + "\t" + r.Value.PORT + "\t" + r.Value.PASSWORD);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(fileName()));
            File.WriteAllLines(fileName(), lines);
        }

        public ICollection<string> keys()
        {
            return records.Keys;
        }

        /// <summary>
        /// Returns null when no entry has that name.
        /// </summary>
        public IPrecord get(string name)
        {
            IPrecord rec;
            return records.TryGetValue(name, out rec) ? rec : null;
        }

        /// <summary>
        /// Replaces an entry of the same name.
        /// </summary>
        public void add(string name, string ip, int port, string password)
        {
            records[name] = new IPrecord { IP = ip, PORT = port, PASSWORD = password };
        }

        public void remove(string name)
        {
            records.Remove(name);
        }
    }
}
