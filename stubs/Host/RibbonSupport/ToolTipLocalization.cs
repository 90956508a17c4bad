// Stand-in for the host program's ribbon support (CalroVex.RibbonSupport.ToolTipLocalization):
// gives a form's ribbon widgets and controls their tooltips from a tooltip file, in the user's
// language where one is present. The file is XML:
//   <ToolTips><ToolTip Key="widget guid or control name" Title="...">description</ToolTip></ToolTips>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Divelements.SandRibbon;

namespace CalroVex.RibbonSupport
{
    /// <summary>Sets the tooltips of a form from a tooltip file.</summary>
    public class ToolTipLocalization
    {
        /// <summary>
        /// The tooltip file of the given name: ToolTips\&lt;culture&gt;\&lt;name&gt;.xml beside the program
        /// when that exists, else ToolTips\&lt;name&gt;.xml.
        /// </summary>
        public string ConstructToolTipFullPathFileName(string name)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolTips");
            string localized = Path.Combine(folder, CultureInfo.CurrentUICulture.Name, name + ".xml");
            return File.Exists(localized) ? localized : Path.Combine(folder, name + ".xml");
        }

        /// <summary>
        /// Gives each ribbon widget on the form whose Guid is a key in the file, and each control
        /// whose Name is a key, that tooltip. A missing file gives no tooltips.
        /// </summary>
        public void SetToolTips(Form form, string fileName)
        {
            if (form == null || string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return;
            }
            Dictionary<string, SuperToolTip> tips = ReadToolTips(fileName);
            ToolTip controlTips = null;
            foreach (Control control in AllControls(form))
            {
                SuperToolTip tip;
                if (control is RibbonTab tab)
                {
                    foreach (WidgetBase widget in tab.Chunks.SelectMany(AllWidgets))
                    {
                        if (tips.TryGetValue(widget.Guid.ToString(), out tip))
                        {
                            widget.ToolTip = tip;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(control.Name) && tips.TryGetValue(control.Name, out tip))
                {
                    if (controlTips == null)
                    {
                        controlTips = new ToolTip();
                        form.Disposed += (s, e) => controlTips.Dispose();
                    }
                    controlTips.SetToolTip(control, tip.ToString());
                }
            }
        }

        /// <summary>The tooltips of a file by key; Guid keys are compared in any case.</summary>
        private static Dictionary<string, SuperToolTip> ReadToolTips(string fileName)
        {
            Dictionary<string, SuperToolTip> tips = new Dictionary<string, SuperToolTip>(StringComparer.OrdinalIgnoreCase);
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlElement element in document.GetElementsByTagName("ToolTip"))
            {
                string key = element.GetAttribute("Key");
                if (Guid.TryParse(key, out Guid guid))
                {
                    key = guid.ToString();
                }
                tips[key] = new SuperToolTip(element.GetAttribute("Title"), element.InnerText.Trim());
            }
            return tips;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        private static IEnumerable<WidgetBase> AllWidgets(WidgetBase widget)
        {
            yield return widget;
            foreach (WidgetBase child in widget.ChildWidgets.SelectMany(AllWidgets))
            {
                yield return child;
            }
        }
    }
}
