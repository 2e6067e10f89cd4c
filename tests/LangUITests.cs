/*
 * Checks that LangUI.SetText_Controls sets form texts from a resource manager keyed by control
 * name plus property. TextResourceManager serves fixed texts per culture and returns null
 * otherwise, so every fallback seen here comes from LangUI itself. The form mixes a nested panel,
 * a menu with a drop-down item and a grid column to show that each kind is reached.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using GoInfo;
using Xunit;

namespace Tests
{
    public class LangUITests
    {
        /// <summary>
        /// A resource manager whose texts for each culture are given by the test.
        /// </summary>
        private class TextResourceManager : ResourceManager
        {
            /// <summary>
            /// Maps culture name to resource key to text, as "zh-TW" → "Btn_Scan.Text" → text.
            /// </summary>
            public Dictionary<string, Dictionary<string, string>> Texts = new Dictionary<string, Dictionary<string, string>>();

            public override string GetString(string name, CultureInfo culture)
            {
                Dictionary<string, string> Culture;
                string Text;
                // A null culture means the current UI culture, which the test sets to zh-TW.
                string CultureName = (culture ?? CultureInfo.CurrentUICulture).Name;
                if (Texts.TryGetValue(CultureName, out Culture) && Culture.TryGetValue(name, out Text))
                {
                    return Text;
                }
                // No entry gives null, with no fallback to a parent or neutral culture.
                return null;
            }
        }

        [Fact]
        public void FormTextsComeFromResourcesWithEnglishFallback()
        {
            CultureInfo Saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
            try
            {
                TextResourceManager Resources = new TextResourceManager();
                Resources.Texts["zh-TW"] = new Dictionary<string, string>
                {
                    { "Btn_Scan.Text", "掃描" },
                    { "mi_Lang.Text", "語言" },
                    { "Col_Name.HeaderText", "名稱" },
                    { "Btn_Empty.Text", "" },
                };
                Resources.Texts["en-US"] = new Dictionary<string, string>
                {
                    { "Btn_Empty.Text", "Empty" },
                    { "Lbl_Status.Text", "Status" },
                };

                Form Frm = new Form();
                Panel Pnl = new Panel();
                Button Btn_Scan = new Button { Name = "Btn_Scan", Text = "Scan" };
                Button Btn_Empty = new Button { Name = "Btn_Empty", Text = "x" };
                Label Lbl_Status = new Label { Name = "Lbl_Status", Text = "x" };
                Label Lbl_Keep = new Label { Name = "Lbl_Keep", Text = "Designer" };
                Pnl.Controls.AddRange(new Control[] { Btn_Scan, Btn_Empty, Lbl_Status, Lbl_Keep });
                MenuStrip Menu = new MenuStrip();
                ToolStripMenuItem mi_Help = new ToolStripMenuItem { Name = "mi_Help", Text = "Help" };
                ToolStripMenuItem mi_Lang = new ToolStripMenuItem { Name = "mi_Lang", Text = "Language" };
                mi_Help.DropDownItems.Add(mi_Lang);
                Menu.Items.Add(mi_Help);
                DataGridView Grid = new DataGridView();
                Grid.Columns.Add("Col_Name", "Local Name");
                Frm.Controls.AddRange(new Control[] { Pnl, Menu, Grid });

                // Keys are the control, menu item or column name plus ".Text" or ".HeaderText".
                new LangUI(Resources).SetText_Controls(Frm.Controls);

                Assert.Equal("掃描", Btn_Scan.Text);
                Assert.Equal("語言", mi_Lang.Text);
                Assert.Equal("名稱", Grid.Columns["Col_Name"].HeaderText);
                // Btn_Empty's zh-TW text is empty, so the en-US "Empty" is used: an empty text
                // counts as missing.
                Assert.Equal("Empty", Btn_Empty.Text);
                // Lbl_Status has only an en-US text, so LangUI must ask for en-US itself.
                Assert.Equal("Status", Lbl_Status.Text);
                // No text in either culture leaves the designer's text.
                Assert.Equal("Designer", Lbl_Keep.Text);
                // mi_Help has no entry and keeps its text, while its drop-down item mi_Lang was
                // still translated.
                Assert.Equal("Help", mi_Help.Text);
            }
            finally
            {
                // The UI culture is per thread and is restored for later tests.
                Thread.CurrentThread.CurrentUICulture = Saved;
            }
        }
    }
}
