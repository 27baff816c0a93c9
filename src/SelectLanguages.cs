/*
 * Loads UI text for a WinForms form from XML files in a Languages folder relative to the working
 * directory. DefaultLanguage.xml holds the default and selected language codes.
 * SupportedLanguages.xml holds two index-aligned lists of codes and display names, and
 * Languages/<code>.xml holds per-control texts. SetApplicationLanguage reads the selected code,
 * builds a lowercase control-name-to-text table through ReadResource, and writes it onto the form,
 * its controls, and controls nested in Panels and GroupBoxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data;
using System.Reflection;

namespace Singal_Form_Search_Tool
{
    public static class SelectLanguages
    {
        private static string ReadDefaultLanguage()
        {
            XmlReader xmlReader = new XmlTextReader("Languages/DefaultLanguage.xml") { XmlResolver = null };
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlReader);
            XmlNode languageNode = xmldoc.DocumentElement;
            XmlNode nodeValue = languageNode.SelectSingleNode("DefaultLanguage");
            // Falls back to "en" when the root has no DefaultLanguage child; a missing file still
            // makes Load throw.
            string lang = "en";
            if (nodeValue != null)
            {
                lang = nodeValue.InnerText;
            }
            xmlReader.Close();
            return lang;
        }

        public static string GetSelectedLanguage()
        {
            XmlReader xmlReader = new XmlTextReader("Languages/DefaultLanguage.xml") { XmlResolver = null };
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlReader);
            XmlNode languageNode = xmldoc.DocumentElement;
            // Reads the same file as ReadDefaultLanguage but takes the SelectedLanguage child,
            // which SetSelectedLanguage rewrites.
            XmlNode nodeValue = languageNode.SelectSingleNode("SelectedLanguage");
            string lang = "en";
            if (nodeValue != null)
            {
                lang = nodeValue.InnerText;
            }
            xmlReader.Close();
            return lang;
        }

        public static void SetSelectedLanguage(string lang)
        {
            DataSet ds = new DataSet();
            // The DataSet maps the root's child elements to a table named Language. The file must
            // already hold that table with at least one row and a SelectedLanguage column, or the
            // lookups below throw.
            ds.ReadXml("Languages/DefaultLanguage.xml");
            DataTable dt = ds.Tables["Language"];
            dt.Rows[0]["SelectedLanguage"] = lang;
            ds.AcceptChanges();
            ds.WriteXml("Languages/DefaultLanguage.xml");
        }

        public static IList GetShowLanguageList()
        {
            IList showlan = new ArrayList();

            XmlReader xmlReader = new XmlTextReader("Languages/SupportedLanguages.xml") { XmlResolver = null };
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlReader);
            XmlNode languageNode = xmldoc.DocumentElement;

            // List/Item holds display names and must stay in the same order as NameList/Item,
            // which GetLanguageList reads.
            XmlNodeList nodes = languageNode.SelectNodes("List/Item");
            foreach (XmlNode node in nodes)
            {
                showlan.Add(node.InnerText);
            }

            xmlReader.Close();

            return showlan;
        }

        public static IList GetLanguageList()
        {
            IList lan = new ArrayList();

            XmlReader xmlReader = new XmlTextReader("Languages/SupportedLanguages.xml") { XmlResolver = null };
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlReader);
            XmlNode languageNode = xmldoc.DocumentElement;

            XmlNodeList nodes = languageNode.SelectNodes("NameList/Item");
            foreach (XmlNode node in nodes)
            {
                lan.Add(node.InnerText);
            }

            xmlReader.Close();

            return lan;
        }

        public static string GetSelectedShowLanguage(string lan)
        {
            // Finds the index of lan in the code list and returns the display name at that index;
            // for example, a code at index 2 returns the third List/Item. An unknown code returns
            // the first display name.
            for (int i = 0; i < GetLanguageList().Count; i++)
            {
                if ((string)GetLanguageList()[i] == lan)
                {
                    return (string)GetShowLanguageList()[i];
                }
            }
            return (string)GetShowLanguageList()[0];
        }

        private static Hashtable ReadResource(Form form1, string lang)
        {
            Hashtable table = new Hashtable();
            XmlReader xmlReader = null;

            // A language without its own file falls back to the default language's file, which
            // must exist.
            FileInfo fi = new FileInfo("Languages/" + lang + ".xml");
            if (!fi.Exists)
            {
                xmlReader = new XmlTextReader("Languages/" + ReadDefaultLanguage() + ".xml") { XmlResolver = null };
            }
            else
            {
                xmlReader = new XmlTextReader("Languages/" + lang + ".xml") { XmlResolver = null };
            }

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlReader);
            XmlNode mynode = xmldoc.DocumentElement;

            // Name='Main' tests a child element called Name, so only the Form whose Name child is
            // Main is read, whichever form is passed in.
            XmlNodeList nodes = mynode.SelectNodes("Form[Name='Main']/Controls/Control");
            foreach (XmlNode node in nodes)
            {
                try
                {
                    XmlNode nodename = node.SelectSingleNode("@name");
                    XmlNode nodetext = node.SelectSingleNode("@text");
                    if (nodename != null)
                    {
                        // Keys are lowercased so that lookups in SetApplicationLanguage ignore
                        // case. A repeated name makes Hashtable.Add throw ArgumentException, which
                        // the FormatException catch does not handle.
                        table.Add(nodename.InnerText.ToLower(), nodetext.InnerText);
                    }
                }
                catch (FormatException)
                {
                    table.Add(form1.Name, "Format Error");
                }
            }

            xmlReader.Close();

            return table;
        }

        public static void SetApplicationLanguage(Form form)
        {
            Hashtable table = SelectLanguages.ReadResource(form, GetSelectedLanguage());
            Control.ControlCollection collection = form.Controls;
            try
            {
                foreach (Control cl in collection)
                {
                    // These are exact type checks, so only Panel and GroupBox themselves are
                    // descended into, not classes derived from them. Such containers can also get
                    // their own text below.
                    if (cl.GetType() == typeof(Panel))
                    {
                        SelectLanguages.GetSubControls(cl.Controls, table);
                    }
                    if (cl.GetType() == typeof(GroupBox))
                    {
                        SelectLanguages.GetSubControls(cl.Controls, table);
                    }
                    if (table.Contains(cl.Name.ToLower()))
                    {
                        try
                        {
                            // A failure while setting one control's text is ignored, so the
                            // remaining controls still get their text.
                            cl.Text = (string)table[cl.Name.ToLower()];
                        }
                        catch
                        {
                        }
                    }
                }

                if (table.Contains(form.Name.ToLower()))
                {
                    try
                    {
                        form.Text = (string)table[form.Name.ToLower()] + "  v" + Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 3);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the table to each control at any depth of nested Panels and GroupBoxes, using
        /// the same rules as the top-level loop in SetApplicationLanguage.
        /// </summary>
        private static void GetSubControls(Control.ControlCollection controls, Hashtable table)
        {
            foreach (Control cl in controls)
            {
                if (cl.GetType() == typeof(Panel))
                {
                    GetSubControls(cl.Controls, table);
                }

                if (cl.GetType() == typeof(GroupBox))
                {
                    GetSubControls(cl.Controls, table);
                }

                if (table.Contains(cl.Name.ToLower()))
                {
                    try
                    {
                        cl.Text = (string)table[cl.Name.ToLower()];
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
