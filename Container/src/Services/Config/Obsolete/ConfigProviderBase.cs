/*
 * Reads and writes settings in an XML file whose root element is configuration, loading the file
 * afresh on every access. Reads load through GetXDocForGetProp and writes through GetXDoc. When
 * loading fails, both delete the file and call the subclass's Initialize to rebuild it, then load
 * once more. Writes change the loaded document and save it straight away. Every load and save runs
 * under one static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Utils;

namespace Container.Services.Config.Obsolete
{
    public abstract class ConfigProviderBase
    {
        public ConfigProviderBase()
        {
            // Initialize runs from the base constructor, before the body of any derived
            // constructor, so it cannot rely on state that body sets; SettingsFileName is already
            // assigned by then.
            Initialize();
        }

        /// <summary>
        /// Besides start-up, the recovery paths call this after deleting the file and then load
        /// SettingsFileName at once. It must leave a readable file there, or that second load
        /// throws to the caller.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// A relative path, resolved against the process's current directory at each load and save.
        /// </summary>
        public string SettingsFileName = "../user.config";
        
        protected string RootElementName = "configuration";

        protected string GetProp(string name)
        {
            string result = string.Empty;

            lock (syncRoot)
            {
                XDocument doc = GetXDocForGetProp();
                IEnumerable<XElement> matches = doc.Descendants(name);

                if (matches != null)
                {
                    // Exactly one element with this name, at any depth, is needed; zero or two or
                    // more give the empty string. Value joins all the text inside the element.
                    if (matches.Count<XElement>() == 1)
                    {
                        return matches.ElementAt<XElement>(0).Value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads under the lock, like GetProp. Returns every descendant's value, so nested
        /// children are listed as well as their parents.
        /// </summary>
        protected List<string> GetProps(string name)
        {
            List<string> result = new List<string>();

            XDocument doc;
            lock (syncRoot)
            {
                doc = GetXDocForGetProp();
            }
            IEnumerable<XElement> matches = doc.Descendants(name);

            if (matches != null)
            {
                // A count other than one logs a warning and returns an empty list. For
                // <dirs><d>a</d><d>b</d></dirs>, asking for dirs yields a and b; an item
                // <d><x>1</x></d> would add 1 twice.
                if (matches.Count<XElement>() == 1)
                {
                    if (matches.ElementAt<XElement>(0).Descendants().Count<XElement>() > 0)
                    {
                        foreach (var elem in matches.ElementAt<XElement>(0).Descendants())
                        {
                            result.Add(elem.Value);
                        }
                    }
                    else
                    {
                        Logger.Warn("ConfigProviderBase.GetProps: no descendants");
                    }
                }
                else
                {
                    Logger.Warn("ConfigProviderBase.GetProps: elems count is {0} for {1}", matches.Count<XElement>(), name);
                }
            }

            return result;
        }

        protected void PrintConfigToLog()
        {
            lock (syncRoot)
            {
                XDocument doc = null;

                try
                {
                    // Loads without the recovery path, so a broken file is only logged here and
                    // left as it is.
                    doc = XDocument.Load(SettingsFileName);

                    string text = doc.ToString();

                    Logger.Trace("ConfigProviderBase.PrintConfigToLog: {0}{1}", Environment.NewLine, text);
                }
                catch (Exception ex)
                {
                    Logger.Error("ConfigProviderBase.PrintConfigToLog: {0}", ex.ToString());
                }
            }
        }

        protected void SetProp(string name, string value)
        {
            lock (syncRoot)
            {
                var doc = GetXDoc();

                // Only direct children of the root are looked up or added. A nested element with
                // the same name elsewhere would make GetProp see two matches and return empty.
                var prop = doc.Element(RootElementName);
                if (prop != null)
                {
                    var n = prop.Element(name);

                    if (n != null)
                    {
                        // The first matching child is updated; otherwise a new one is appended at
                        // the end of the root.
                        n.Value = value;
                    }
                    else
                    {
                        prop.Add(new XElement(name, value));
                    }

                    doc.Save(SettingsFileName);
                }
                else
                {
                    Logger.Error("ConfigProviderBase.SetProp elem is null");
                }
            }
        }

        protected void SetProp(string sectionName, string elementName, List<string> elementValues)
        {
            lock (syncRoot)
            {
                var doc = GetXDoc();

                var prop = doc.Element(RootElementName);
                if (prop != null)
                {
                    // The whole section is replaced: the first existing one is removed and the
                    // rebuilt one appended at the end of the root, so an empty list leaves an
                    // empty section. ("dirs", "d", [a, b]) saves <dirs><d>a</d><d>b</d></dirs>,
                    // which GetProps("dirs") reads back.
                    var n = prop.Element(sectionName);
                    if (n != null)
                    {
                        n.Remove();
                    }

                    XElement newNode = new XElement(sectionName);

                    foreach (var val in elementValues)
                    {
                        newNode.Add(new XElement(elementName, val));
                    }

                    prop.Add(newNode);

                    doc.Save(SettingsFileName);
                }
                else
                {
                    Logger.Error("ConfigProviderBase.SetProp elem is null");
                }
            }
        }
        
        /// <summary>
        /// Retry reading of config file on error with reinitializing.
        /// </summary>
        private XDocument GetXDocForGetProp()
        {
            XDocument doc = null;

            try
            {
                // Unlike GetXDoc, no root check follows, as GetProp and GetProps search
                // descendants from the document down.
                doc = XDocument.Load(SettingsFileName);
            }
            catch (Exception ex)
            {
                Logger.Error("ConfigProviderBase.GetXDocForGetProp: {0}", ex.ToString());
                Logger.Error("ConfigProviderBase.GetXDocForGetProp: reinit config");

                DeleteSettingsFile();

                Initialize();

                // A second failure is not caught and reaches the caller.
                doc = XDocument.Load(SettingsFileName);
            }

            return doc;
        }

        private void DeleteSettingsFile()
        {
            try
            {
                // Errors are only logged, so the rebuild still goes ahead; File.Delete does not
                // throw for a file that is missing.
                System.IO.File.Delete(SettingsFileName);
            }
            catch (Exception ex)
            {
                Logger.Error("ConfigProviderBase.DeleteSettingsFile: exception: {0}", ex.ToString());
            }
        }

        private XDocument GetXDoc()
        {
            XDocument doc = null;

            // #1 retry to read config after reinit
            try
            {
                doc = XDocument.Load(SettingsFileName);
            }
            catch (Exception ex)
            {
                Logger.Error("ConfigProviderBase.GetXDoc: {0}", ex.ToString());
                Logger.Error("ConfigProviderBase.GetXDoc: reinit config");

                DeleteSettingsFile();

                Initialize();

                // A failure of this second load is not caught and reaches the caller.
                doc = XDocument.Load(SettingsFileName);
            }

            // After the rebuild here the rebuilt file is read again, so the caller finds the root.
            XElement elem = doc.Element(RootElementName);
            // Catches files that parse as XML but have another root, such as <settings/>, which
            // SetProp could not write into.
            if (elem == null)
            {
                Logger.Warn("ConfigProvider.GetXDoc elem is null, reinit config");
                DeleteSettingsFile();
                // #2 set defaults if still have a problems
                Initialize();
                doc = XDocument.Load(SettingsFileName);
            }

            return doc;
        }

        /// <summary>
        /// Static, so one lock covers every instance and subclass. C# lock is re-entrant on the
        /// same thread, so an Initialize that calls SetProp from inside GetXDoc does not block
        /// itself.
        /// </summary>
        protected static object syncRoot = new object();
    }
}
