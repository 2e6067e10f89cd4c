/*
 * Localizes the visible text of a Windows Forms control tree from a resource manager supplied by
 * the form. SetText_Controls walks the controls recursively and hands menu strips, tool strips and
 * grids to helpers. Each helper builds a key from the item's Name plus a property suffix such as
 * ".Text". Every lookup goes through GetText, which tries the current UI culture, then en-US. An
 * empty result leaves the existing text untouched, so items without resource entries keep their
 * designer text.
 */
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace GoInfo
{
    public class LangUI
    {
        public ResourceManager rm
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed fallback culture that GetText uses when the current culture yields a null or empty
        /// string.
        /// </summary>
        CultureInfo CultureInfo_Eng = new CultureInfo("en-US");

        public LangUI(ResourceManager rm_Form)
        {
            rm = rm_Form;
        }

        /// <summary>
        /// Accepts IList so a form's Controls collection or any nested one can be passed. Each
        /// element is cast to Control, so a non-Control item throws InvalidCastException.
        /// </summary>
        public void SetText_Controls(IList controls)
        {
            foreach (Control control in controls)
            {
                // Example: a control named btnOk is looked up under the key "btnOk.Text".
                string ResxName = GetText(control.Name + ".Text");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    control.Text = ResxName;
                }

                // A UserControl still gets its own Text set, but its child controls are not
                // visited here.
                if (!(control is UserControl))
                {
                    // MenuStrip is tested before ToolStrip because it derives from ToolStrip. In
                    // the reverse order, menus would go to SetText_ToolStrip, which does not
                    // descend into drop-down items.
                    if (control is MenuStrip)
                    {
                        SetText_MenuStrip((MenuStrip)control);
                    }
                    else if (control is ToolStrip)
                    {
                        SetText_ToolStrip((ToolStrip)control);
                    }

                    else if (control is ContextMenuStrip)
                    {
                        SetText_ContextMenuStrip((ContextMenuStrip)control);
                    }
                    else if (control is DataGridView)
                    {
                        SetText_DataGridView((DataGridView)control);
                    }
                    else
                    {
                        // Any other control is treated as a container and recursed into. Leaf
                        // controls have an empty Controls collection, so the recursion ends there.
                        SetText_Controls(control.Controls);
                    }
                }
            }
        }

        private void SetText_MenuStrip(MenuStrip mMenuStrip)
        {
            for (int z = 0; z < mMenuStrip.Items.Count; z++)
            {
                string ResxName = GetText(mMenuStrip.Items[z].Name + ".Text");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mMenuStrip.Items[z].Text = ResxName;
                }

                if (mMenuStrip.Items[z] is ToolStripMenuItem)
                {
                    SetText_ToolStripMenuItem((ToolStripMenuItem)mMenuStrip.Items[z]);
                }
            }
        }

        private void SetText_ToolStrip(ToolStrip mToolStrip)
        {
            for (int z = 0; z < mToolStrip.Items.Count; z++)
            {
                string ResxName = GetText(mToolStrip.Items[z].Name + ".Text");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mToolStrip.Items[z].Text = ResxName;
                }

                // Only ToolStripButton and ToolStripSplitButton get tooltip lookups. The drop-down
                // items of a split button are not visited.
                if (mToolStrip.Items[z] is ToolStripButton)
                {
                    SetText_ToolStripButton_Tooltip((ToolStripButton)mToolStrip.Items[z]);
                }
                else if (mToolStrip.Items[z] is ToolStripSplitButton)
                {
                    SetText_ToolStripSplitButton_Tooltip((ToolStripSplitButton)mToolStrip.Items[z]);
                }
            }
        }

        /// <summary>
        /// Tries ".ToolTipText" first and then the casing ".TooltipText", since ResourceManager
        /// lookups are case-sensitive by default. If both keys are missing, the tooltip stays
        /// unchanged.
        /// </summary>
        private void SetText_ToolStripButton_Tooltip(ToolStripButton mButtonX)
        {
            string ResxName = GetText(mButtonX.Name + ".ToolTipText");
            if (!string.IsNullOrEmpty(ResxName))
            {
                mButtonX.ToolTipText = ResxName;
            }
            else
            {
                ResxName = GetText(mButtonX.Name + ".TooltipText");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mButtonX.ToolTipText = ResxName;
                }
            }
        }

        private void SetText_ToolStripSplitButton_Tooltip(ToolStripSplitButton mButtonX)
        {
            string ResxName = GetText(mButtonX.Name + ".ToolTipText");
            if (!string.IsNullOrEmpty(ResxName))
            {
                mButtonX.ToolTipText = ResxName;
            }
            else
            {
                ResxName = GetText(mButtonX.Name + ".TooltipText");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mButtonX.ToolTipText = ResxName;
                }
            }
        }

        /// <summary>
        /// Recurses through nested submenus to any depth. Non-menu entries such as separators only
        /// get their Text lookup.
        /// </summary>
        private void SetText_ToolStripMenuItem(ToolStripMenuItem mMenuItem)
        {
            for (int z = 0; z < mMenuItem.DropDownItems.Count; z++)
            {
                string ResxName = GetText(mMenuItem.DropDownItems[z].Name + ".Text");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mMenuItem.DropDownItems[z].Text = ResxName;
                }

                if (mMenuItem.DropDownItems[z] is ToolStripMenuItem)
                {
                    SetText_ToolStripMenuItem((ToolStripMenuItem)mMenuItem.DropDownItems[z]);
                }
            }
        }

        /// <summary>
        /// Only column headers are localized, keyed as the column Name plus ".HeaderText", for
        /// example "colName.HeaderText". Rows and cells are left alone.
        /// </summary>
        private void SetText_DataGridView(DataGridView mDataGridViewX)
        {
            for (int z = 0; z < mDataGridViewX.Columns.Count; z++)
            {
                string ResxName = GetText(mDataGridViewX.Columns[z].Name + ".HeaderText");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mDataGridViewX.Columns[z].HeaderText = ResxName;
                }
            }
        }

        /// <summary>
        /// Being public, it can be called directly for a context menu that is not reached through a
        /// form's Controls collection.
        /// </summary>
        public void SetText_ContextMenuStrip(ContextMenuStrip mContextMenuStrip)
        {
            for (int z = 0; z < mContextMenuStrip.Items.Count; z++)
            {
                string ResxName = GetText(mContextMenuStrip.Items[z].Name + ".Text");
                if (!string.IsNullOrEmpty(ResxName))
                {
                    mContextMenuStrip.Items[z].Text = ResxName;
                }

                if (mContextMenuStrip.Items[z] is ToolStripMenuItem)
                {
                    SetText_ToolStripMenuItem((ToolStripMenuItem)mContextMenuStrip.Items[z]);
                }
            }
        }

        /// <summary>
        /// GetString without a culture uses the current UI culture. A null or empty value there
        /// falls back to en-US, and the final "" tells callers to keep the current text. If rm is
        /// null, every call throws.
        /// </summary>
        private string GetText(string ResxName)
        {
            string strMsg = rm.GetString(ResxName);
            if (!string.IsNullOrEmpty(strMsg))
            {
                return strMsg;
            }
            else
            {
                strMsg = rm.GetString(ResxName, CultureInfo_Eng);
                if (!string.IsNullOrEmpty(strMsg))
                {
                    return strMsg;
                }
                else
                {
                    return "";
                }
            }
        }
    }
}
