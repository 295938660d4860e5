/*
 * Groups available updates by the source they came from and flattens or serialises them.
 * SetUpdatesFromSource stores one sequence per source URI. Updates concatenates all the sequences
 * in dictionary order, and ToXml writes one source element per stored source.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace valvivex.update
{
    public class UpdatesBySources
    {


        public IInstallInfo[] Updates
        {
            get
            {
                // The stored sequences are enumerated again on every read, so a lazy sequence is
                // re-evaluated and the returned array is a new copy each time.
                Queue<IInstallInfo> infos = new Queue<IInstallInfo>();
                foreach (var updatesInSource in updates.Values)
                {
                    foreach (var info in updatesInSource)
                    {
                        infos.Enqueue(info);
                    }
                }

                var array = new IInstallInfo[infos.Count];
                infos.CopyTo(array, 0);
                return array;
            }

        }

        public void SetUpdatesFromSource(Uri source, IEnumerable<IInstallInfo> infos)
        {
            // Sources are keyed by Uri.AbsoluteUri; setting the same source again replaces its updates.
            updates[source.AbsoluteUri] = infos;
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement updatesElement = doc.CreateElement("updatesBySources");


            foreach (var sourceInfo in updates)
            {
                XmlElement sourceElement = doc.CreateElement("source");
                // The url attribute holds only the path of the source URI, not the full URI.
                sourceElement.SetAttribute("url", new Uri(sourceInfo.Key).AbsolutePath);

                foreach (var info in sourceInfo.Value)
                {
                  
                    // Each update is written by InstallInfoXml.ToXml, which picks the element name
                    // from the update's runtime type.
                    sourceElement.AppendChild(InstallInfoXml.ToXml(info, doc));

                }
                updatesElement.AppendChild(sourceElement);
            }
            return updatesElement;
        }

        private Dictionary<string, IEnumerable<IInstallInfo>> updates = new Dictionary<string, IEnumerable<IInstallInfo>>();
    }
}
