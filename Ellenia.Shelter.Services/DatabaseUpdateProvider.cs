/*
 * Reads SQL scripts embedded as manifest resources in the given assembly and turns them into an
 * ordered list of database updates. Regular update scripts live under an "Updates." resource
 * prefix and view scripts under a "Views." prefix. Both prefixes are built from the namespace of
 * the runtime type. GetUpdates returns the update scripts not yet applied, then all view scripts,
 * then a marker entry. GetLastVersion reads the highest version number from the names of the
 * update scripts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ellenia.Core.Services;

namespace Ellenia.Shelter.Services
{
    public class DatabaseUpdateProvider : IDatabaseUpdatesProvider
    {
        /// <summary>
        /// Assembly whose embedded resources are searched; it is set once in the constructor.
        /// </summary>
        private Assembly _assembly;
        private readonly string _updatesDir;
        private readonly string _viewsDir;
        private readonly string _extension = ".sql";

        public DatabaseUpdateProvider(Assembly assembly)
        {
            _assembly = assembly;
            _updatesDir = GetType().Namespace + ".Updates."; //Zakładam, że namespace jest identyczny do nazwy katalogu
            _viewsDir = GetType().Namespace + ".Views."; //Zakładam, że namespace jest identyczny do nazwy katalogu
        }

        public IList<UpdateInfo> GetUpdates(string[] appliedUpdates, string viewsVersion)
        {
            // Applied updates arrive as bare names, so each is rebuilt into a full resource name
            // before Except. For example, "v_00001" becomes the Updates prefix + "v_00001.sql",
            // which removes that script from the pending list.
            string[] updateFiles = GetNames(_updatesDir)
                .Except(appliedUpdates.Select(x => _updatesDir + x + _extension))
                .OrderBy(x => x)
                .ToArray();

            var updates = new List<UpdateInfo>();
            AddUpdates(updates, _updatesDir, updateFiles, false);

            // View scripts are reloaded in full and flagged IsFixed only when a views version is
            // given. The marker entry named after that version is appended last, after the view
            // scripts.
            if (!String.IsNullOrEmpty(viewsVersion))
            {
                AddUpdates(updates, _viewsDir, GetNames(_viewsDir), true);

                updates.Add(new UpdateInfo
                {
                    Name = viewsVersion,
                    Script = "--UPDATE VIEWS--",
                    IsFixed = false
                });
            }

            return updates;
        }

        public string GetLastVersion()
        {
            // Example: the resource Updates prefix + "v_00012_x.sql" loses its prefix to give
            // "00012_x.sql". Substring(0, 5) keeps "00012", and TrimStart leaves "12".
            string prefix = _updatesDir + "v_";
            return _assembly.GetManifestResourceNames()
                            .Where(x => x.StartsWith(prefix) && x.EndsWith(_extension))
                            .OrderByDescending(x => x)
                            .FirstOrDefault().Replace(prefix, "").Substring(0, 5).TrimStart('0');
        }

        private string[] GetNames(string dir)
        {
            // Sorted by full resource name, so callers receive scripts in name order.
            return _assembly.GetManifestResourceNames()
                            .Where(x => x.StartsWith(dir) && x.EndsWith(_extension))
                            .OrderBy(x => x)
                            .ToArray();
        }

        private void AddUpdates(List<UpdateInfo> updates, string dir, string[] names, bool isFixed)
        {
            foreach (var name in names)
            {
                using (Stream stream = _assembly.GetManifestResourceStream(name))
                using (var sr = new StreamReader(stream))
                {
                    updates.Add(new UpdateInfo
                    {
                        Name = name.Substring(dir.Length, name.Length - dir.Length - _extension.Length),
                        Script = sr.ReadToEnd(),
                        IsFixed = isFixed
                    });
                }
            }
        }
    }
}
