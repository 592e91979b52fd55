/*
 * Summary row for one version, built by TierraiProcess.updateInfo; it keeps a reference to one
 * entity's program list and that entity's colour.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Tierrai
{
    public class VersionInfo
    {
        public int version { get; set; }
        public string versionHistory { get; set; }
        public List<Cond_Act> content;
        public int contentSize { get; set; }
        public int nentities {get; set;}
        public int age { get; set; }
        public Color color;
        

        public bool isActive = true;
        public VersionInfo(int version, string versionHistory, List<Cond_Act> content, Color color)
        {
            this.version = version;
            this.versionHistory = versionHistory;
            this.content = content;
            // Read once here; it does not follow later changes to the list.
            this.contentSize = content.Count;
            this.color = color;
        }
        public override string ToString()
        {
            // Example: version 3 with 12 entities gives "3:12".
            return String.Format("{0}:{1}", version, nentities);
        }
    }
}
