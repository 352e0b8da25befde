/*
 * Applies localized text, tooltips and images from the shared resource manager to WinForms
 * controls. RenderControls is the entry point. It localizes the root's context menu, then walks
 * child controls recursively through IterateControls. Along the way it handles tab pages, list
 * view columns, nested context menus and the listed control types through setLocalizationValue,
 * keyed mostly by control Name. The root's Tag records the language last applied, so a repeat call
 * for the same language skips the walk. Other helpers look up strings by key, fall back to MKeys
 * field values for messages, and collect MSG_LOG_ fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using IDComponent.Localization;

namespace UserControls.Utility
{
    public class LocalizationUtility
    {
        /// <summary>
        /// A control qualifies only if its own type or its direct base type is listed. A class two
        /// inheritance levels below Label is not matched.
        /// </summary>
        private static List<Type> lstLocalizationSupportedTypes = new List<Type>() { 
            typeof(UserControl), typeof(Label),typeof(LinkLabel),typeof(Button),typeof(PictureBox), 
            typeof(ToolStripMenuItem),typeof(CheckBox),typeof(RadioButton)
        };

        /// <summary>
        /// For each menu item, dropdown children are handled first. Text then comes from the item's
        /// Name key when the string is non-empty. The tooltip comes from the key held in Tag and is
        /// assigned even if the lookup yields null or empty. Hosted controls only receive tooltips.
        /// </summary>
        public static void RenderContextMenuControls(ContextMenuStrip control)
        {
            string locResource = string.Empty;
            ToolStripMenuItem tsMI;
            foreach (var item in control.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    tsMI = (ToolStripMenuItem)item;

                    if (tsMI.DropDownItems.Count > 0)
                    {
                        // RenderToolStripMenuItems does not recurse, so only one dropdown level
                        // below these items is localized.
                        RenderToolStripMenuItems(tsMI);
                    }

                    locResource = GetLocalizationString(tsMI.Name);

                    if (!string.IsNullOrEmpty(locResource))
                        tsMI.Text = locResource;

                    if (tsMI.Tag != null && !string.IsNullOrEmpty(tsMI.Tag.ToString()))
                    {
                        tsMI.ToolTipText = GetLocalizationString(tsMI.Tag.ToString());
                    }
                }

                if (item is ToolStripControlHost)
                {
                    ToolStripControlHost temp = item as ToolStripControlHost;
                    if (temp.Tag != null && !string.IsNullOrEmpty(temp.Tag.ToString()))
                        temp.ToolTipText = GetLocalizationString(temp.Tag.ToString());
                }
            }
        }

        private static void RenderToolStripMenuItems(ToolStripMenuItem control)
        {
            string locResource = string.Empty;
            foreach (ToolStripItem item in control.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    locResource = GetLocalizationString(item.Name);

                    if (!string.IsNullOrEmpty(locResource))
                        item.Text = locResource;
                }

                // Any dropdown item with a non-empty Tag gets a tooltip, whether or not it is a
                // menu item.
                if (item.Tag != null && !string.IsNullOrEmpty(item.Tag.ToString()))
                {
                    item.ToolTipText = GetLocalizationString(item.Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Captions are keyed by each TabPage's Name. A missing key keeps the existing caption.
        /// </summary>
        private static void RenderTabPages(TabControl control)
        {
            foreach (TabPage item in control.TabPages)
            {
                string locResource = GetLocalizationString(item.Name);

                if(!string.IsNullOrEmpty(locResource))
                    item.Text = locResource;
            }
        }

        /// <summary>
        /// Turns the two-character sequences backslash-r and backslash-n stored in resource text
        /// into real carriage-return and line-feed characters.
        /// </summary>
        public static string StripExtraNewLineChars(string line)
        {
            return line.Replace("\\r", "\r").Replace("\\n", "\n");
        }

        /// <summary>
        /// The root's context menu is localized on every call, even when the walk below is skipped.
        /// </summary>
        public static void RenderControls(Control frmName)
        {
            if (frmName.ContextMenuStrip != null)
            {
                RenderContextMenuControls(frmName.ContextMenuStrip);
            }

            // The walk runs when Tag is null or holds a different language. Tag is then
            // overwritten with the current language, replacing any other value the root held.
            if (frmName.Tag == null || (frmName.Tag != null && frmName.Tag.ToString() != LocalizationResourceManager.Instance.UserChosenLanguage))
            {
                foreach (Control control in frmName.Controls)
                {
                    if (control.ContextMenuStrip != null)
                    {
                        RenderContextMenuControls(control.ContextMenuStrip);
                    }

                    if (control is TabControl)
                    {
                        RenderTabPages((TabControl)control);
                    }

                    // A container at this level is passed straight to IterateControls, and its own
                    // text is not set. Deeper containers get both.
                    if (control.HasChildren)
                    {
                        IterateControls(control);
                    }
                    else
                    {
                        // Matches on exact type or direct base type against the supported list.
                        if (lstLocalizationSupportedTypes.Any(item => item == control.GetType() || item == control.GetType().BaseType))
                        {
                            setLocalizationValue(control);
                        }
                    }
                }
                frmName.Tag = LocalizationResourceManager.Instance.UserChosenLanguage;
            }
        }

        private static void IterateControls(Control parentControl)
        {
            foreach (Control control in parentControl.Controls)
            {
                // ListView column headers are keyed by ColumnHeader Name. A missing key keeps the
                // header text.
                if (control is ListView)
                {
                    ListView temp = (ListView)control;
                    foreach (ColumnHeader item in temp.Columns)
                    {
                        string locResource = GetLocalizationString(item.Name);

                        if (!string.IsNullOrEmpty(locResource))
                            item.Text = locResource;
                    }
                }

                if (control.ContextMenuStrip != null)
                {
                    RenderContextMenuControls(control.ContextMenuStrip);
                }

                if (control is TabControl)
                {
                    RenderTabPages((TabControl)control);
                }

                // Here the control itself is localized before its children are visited.
                if (lstLocalizationSupportedTypes.Any(item => item == control.GetType() || item == control.GetType().BaseType))
                    setLocalizationValue(control);

                if (control.HasChildren)
                    IterateControls(control);
            }
        }

        /// <summary>
        /// Chooses what to set by control kind, checked in order. A Button whose Tag is "img" gets
        /// an image keyed by Name. A PictureBox gets an image keyed by its Tag. A CustomButton gets
        /// text plus an optional tooltip. Any other control gets Text from its Name. Any exception
        /// is swallowed, leaving that control as it was, and the walk carries on.
        /// </summary>
        private static void setLocalizationValue(Control control)
        {

            try
            {
                if (control is Button && control.Tag != null && control.Tag.ToString().Trim() == "img")// For button we are checking the tag property because button can have text and image
                {
                    Image locBtnImage = (Image)GetLocalizationObject(control.Name);
                    if (locBtnImage != null)
                        ((Button)control).Image = locBtnImage;
                }
                else if (control is PictureBox && control.Tag != null && !string.IsNullOrEmpty(control.Tag.ToString()))
                {
                    Image locPictureImage = (Image)GetLocalizationObject(control.Tag.ToString());
                    if (locPictureImage != null)
                        ((PictureBox)control).Image = locPictureImage;
                }
                else if (control is TabControlEx)
                {
                    Image locTabImage = (Image)GetLocalizationObject(control.Name);
                    if (locTabImage != null)
                        ((PictureBox)control).Image = locTabImage;
                }
                else if (control is CustomButton)
                {
                    CustomButton customButton = control as CustomButton;

                    string locResource = GetLocalizationString(control.Name);

                    if (!string.IsNullOrEmpty(locResource))
                        control.Text = locResource;

                    if (customButton.HasToolTip)
                    {
                        // The tooltip key is "TT_" plus the control name; btnSave becomes
                        // TT_btnSave, which the lookup upper-cases to TT_BTNSAVE.
                        locResource = GetLocalizationString("TT_" + control.Name);
                        if (!string.IsNullOrEmpty(locResource))
                            customButton.ToolTipText = locResource;
                    }
                }
                else
                {
                    string locResource = GetLocalizationString(control.Name);

                    if (!string.IsNullOrEmpty(locResource))
                        control.Text = locResource;
                }


                // Repaints the control so the new text or image shows at once.
                control.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the key as given, without upper-casing it as the string lookups do. Returns null
        /// when the resource is missing or the lookup throws.
        /// </summary>
        public static object GetLocalizationObject(string resourceKey)
        {
            object localizationString = null;

            try
            {
                localizationString = LocalizationResourceManager.Instance.resourceManager.GetObject(resourceKey);
            }
            catch
            {
            }

            return localizationString;

        }

        /// <summary>
        /// Upper-cases the key before the lookup. A null or empty key returns an empty string. A
        /// key missing from the resources returns GetString's null, which the newline step skips.
        /// Only MissingManifestResourceException is caught; any other exception reaches the caller.
        /// </summary>
        public static string GetLocalizationString(string resourceKey)
        {
            string localizationString = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(resourceKey))
                    localizationString = LocalizationResourceManager.Instance.resourceManager.GetString(resourceKey.ToUpper());

                if (localizationString != null)
                    localizationString = StripExtraNewLineChars(localizationString);
            }
            catch (MissingManifestResourceException)
            {
            }

            return localizationString;
        }

        /// <summary>
        /// Reads the fields of MKeys with reflection. Every field whose name starts with MSG_LOG_
        /// maps from its name to its value, read with GetValue(null) as a static field.
        /// </summary>
        public static Dictionary<string, string> GetLogSummaryKeys()
        {
            Type type = typeof(MKeys);
            var fields = type.GetFields();

            Dictionary<string, string> lstDictionary = fields.Where(item => item.Name.StartsWith("MSG_LOG_")).ToDictionary(key => key.Name, value => value.GetValue(null).ToString());

            return lstDictionary;
        }

        /// <summary>
        /// Tries the resource string first, using the upper-cased key. When that gives null or
        /// empty, it uses the MKeys field whose name equals the key exactly, case-sensitively. For
        /// key "msg_x", the resources are searched for MSG_X and MKeys for the field msg_x. Returns
        /// null if neither exists.
        /// </summary>
        public static string GetLocalizedMessage(string resourceKey)
        {
            string localizationString = null;

            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(resourceKey))
                        localizationString = LocalizationResourceManager.Instance.resourceManager.GetString(resourceKey.ToUpper());

                    if (localizationString != null)
                        localizationString = StripExtraNewLineChars(localizationString);
                }
                catch (MissingManifestResourceException)
                { }

                if (string.IsNullOrEmpty(localizationString))
                {
                    Type type = typeof(MKeys);
                    var fields = type.GetFields();

                    localizationString = fields
                                        .Where(fi => fi.Name == resourceKey)
                                        .Select(fi => fi.GetValue(null).ToString()).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                // Any failure in either lookup yields an empty string rather than null.
                localizationString = string.Empty;
            }

            return localizationString;
        }
    }
}
