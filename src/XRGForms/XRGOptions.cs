/*
 * Builds an options dialog at run time from configuration parameters described by the native
 * library XDConfig.dll, and writes the edited values back through the same library. On load,
 * AddUserGroups reads every parameter description into mParameters and creates one tab page per
 * run of consecutive parameters sharing a section name; FillGroups then lists those pages in
 * listBoxGroups, whose selection switches the visible page. mDictControl2Description ties each
 * editing control to its index in mParameters, and the ExchangeDataControl overloads copy values
 * between the controls and those entries. Validating handlers check text boxes as focus leaves
 * them and show messages in labelError. When OK is clicked, WriteConfiguration reads the controls
 * back and sends each parameter to the native side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XRGUI.Properties;

namespace XRGUI.XRGForms
{
    public partial class XRGOptions : Form
    {
        public XRGOptions()
        {
            InitializeComponent();
        }

        #region Datei-Eigenschaften
        /// <summary>
        /// Maps each editing control (check box, combo box or text box) to its index in
        /// mParameters; ExchangeData uses it to read values back and IsValidRange uses it to find a
        /// text box's limits. Labels and browse buttons are not entered.
        /// </summary>
        Dictionary<Control, int> mDictControl2Description = new Dictionary<Control,int>();
        /// <summary>
        /// Maps each Browse button to the path text box on its row, so the shared click handler
        /// knows which box to read and fill.
        /// </summary>
        Dictionary<Button, TextBox> mBrowseButton2TextBox = new Dictionary<Button, TextBox>();
        #endregion

        #region Form Management
        /// <summary>
        /// AddUserGroups must run first, because FillGroups builds the list from the tab pages it
        /// creates.
        /// </summary>
        private void XRGOptions_Load(object sender, EventArgs e)
        {
            // Options reading
            AddUserGroups();
            FillGroups();
        }

        /// <summary>
        /// Fuegt in die Listbox die Bezeichnung der Gruppen ein und schaltet die TabPage auf die erste Gruppe.
        /// </summary>
        private void FillGroups()
        {
            // Clearing first means calling this again does not duplicate entries.
            listBoxGroups.Items.Clear();
            foreach(TabPage t in tabControlGroups.TabPages)
            {
                listBoxGroups.Items.Add(t.Text);
            }
            // With no pages, nothing is selected and the change handler never fires.
            if (listBoxGroups.Items.Count > 0)
                listBoxGroups.SelectedIndex =
                    0;
        }

        /// <summary>
        /// Reads all parameter descriptions from the native library in index order, then splits
        /// them into tab pages wherever the section name changes.
        /// </summary>
        private void AddUserGroups()
        {
            // With zero parameters the method returns before creating mParameters, so it stays
            // null and WriteConfiguration does nothing.
            int nNewParam = XRG_GetNConfigurationParameters();
            if( nNewParam==0)
                return;
            // A fresh list is created on each call, so earlier descriptions are replaced rather
            // than appended to.
            mParameters = new List<TXR_ConfigParameterDescription>();
            for( int n=0;n<nNewParam;n++)
            {
                // einlesen
                IntPtr descPtr = XRG_GetConfigurationParameterDescription(n);
                // PtrToStructure copies the native record, including its ANSI strings, into a
                // managed struct laid out as TXR_ConfigParameterDescription.
                TXR_ConfigParameterDescription desc = 
                    (TXR_ConfigParameterDescription)Marshal.PtrToStructure(
                        descPtr, typeof(TXR_ConfigParameterDescription));
                // Liste merken
                mParameters.Add(desc);
            }
            // Gruppen bauen ueber die SectionName
            string sectionName = mParameters[0].mSectionName;
            // Grouping relies on the native order: sections A, A, B, A give pages for [0,2), [2,3)
            // and [3,4), so a section that reappears later gets a second page.
            int startSectionName = 0;
            for (int n = 0; n < mParameters.Count; n++)
            {
                // A page is emitted only when the name changes, so the final run is left for the
                // call after the loop.
                if (sectionName != mParameters[n].mSectionName)
                {
                    // Gruppe einfuegen
                    AddGroupPage(startSectionName, n);
                    // neu anfangen
                    startSectionName = n;
                    sectionName = mParameters[n].mSectionName;
                }
            }
            // letzte Gruppe
            AddGroupPage(startSectionName, mParameters.Count);
        }

        /// <summary>
        /// Fuegt eine TabPage ein und legt Controls an fuer alle Parameter im Bereich [n0..n1[
        /// </summary>
        /// <param name="n0">erstes Element innerhalb der SectionName</param>
        /// <param name="n1">Element nach dem letzten innerhalb der SectionName</param>
        TabPage AddGroupPage(int n0, int n1)
        {
            // Builds one tab page for the half-open range [n0, n1): a title, then one row per
            // parameter, 28 pixels apart starting at y 56. Booleans get a check box only; enums
            // get a label and a drop-down list; the other types get a label and a text box, plus a
            // Browse button for paths.
            string sectionName = mParameters[n0].mSectionName;
            TabPage tabPage = new TabPage();
            

            tabPage.SuspendLayout();
            // The page is added to the tab control before its controls are created; its position
            // in TabPages matches the list box index FillGroups assigns.
            this.tabControlGroups.Controls.Add(tabPage);

            tabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            tabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            System.Windows.Forms.Label labelTitle = new System.Windows.Forms.Label();
            labelTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            labelTitle.Location = new System.Drawing.Point(22, 3);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new System.Drawing.Size(196, 24);
            labelTitle.TabIndex = 0;
            labelTitle.Text = sectionName + " parameters";
            tabPage.Controls.Add(labelTitle);
            
            int x0 = 22;
            // Input controls start at x 167 on the first page, which holds the parameters from
            // index 0, and at x 242 on all later pages.
            int x1 = n0==0? 167 : 242;
            int xb = 456;
            int y0 = 56;
            int dy = 28;
            // Counter for TabIndex, incremented once per created control (labels included), so tab
            // order follows the rows top to bottom.
            int n = 0;
            // hinzufuegen der benutzerbezogenen Parameter
            for( int nNewParam = n0; nNewParam < n1; nNewParam++)
            {
                TXR_ConfigParameterDescription desc = mParameters[nNewParam];

                // if bool -> check box -> name as text
                if (desc.mType == EXD_ConfigParameterType.eBooleanType)
                {
                    CheckBox checkBox;

                    checkBox = new System.Windows.Forms.CheckBox();
                    checkBox.Location = new System.Drawing.Point(x0, y0);
                    checkBox.Name = "checkBox_" + desc.mName;
                    checkBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
                    checkBox.Size = new System.Drawing.Size(129, 21);
                    checkBox.TabIndex = ++n;
                    checkBox.Text = desc.mDisplayName;
                    checkBox.UseVisualStyleBackColor = true;

                    tabPage.Controls.Add(checkBox);
                    ExchangeDataControl(true, checkBox, ref desc.mValue);

                    y0 += dy;
                    // Registration lets ExchangeData read the checked state back into this
                    // parameter's mValue as 1 or 0.
                    mDictControl2Description[checkBox] = nNewParam;
                }
                else
                {

                    // Label
                    System.Windows.Forms.Label labelParam = new System.Windows.Forms.Label();

                    labelParam.AutoSize = true;
                    labelParam.Location = new System.Drawing.Point(x0, y0);
                    labelParam.Name = "label_" + desc.mName;
                    labelParam.Size = new System.Drawing.Size(183, 17);
                    labelParam.TabIndex = ++n;
                    labelParam.Text = desc.mDisplayName;
                    tabPage.Controls.Add(labelParam);

                    // switch on type (string, int, double, enum)
                    if (desc.mType == EXD_ConfigParameterType.eEnumType)
                    {
                        ComboBox comboBox;
                        // ComboBox
                        comboBox = new System.Windows.Forms.ComboBox();
                        // DropDownList stops the user typing a value, so only the listed enum
                        // values can be chosen.
                        comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                        comboBox.FormattingEnabled = true;
                        comboBox.Location = new System.Drawing.Point(x1, y0 - 3);
                        comboBox.Name = "comboBox_" + desc.mName;
                        comboBox.Size = new System.Drawing.Size(
                            112, 24);
                        comboBox.TabIndex = ++n;
                        // mEnumValues is a semicolon-separated list; for "Low;High" the items
                        // become "Low" and "High".
                        comboBox.Items.AddRange(desc.mEnumValues.Split(';').ToArray());
                        comboBox.SelectedItem = desc.mValue;

                        // This call clears and rebuilds the items from mEnumValues and selects the
                        // one equal to mStringValue.
                        ExchangeDataControl(true, comboBox, ref desc.mStringValue, desc.mEnumValues);


                        tabPage.Controls.Add(comboBox);

                        y0 += dy;
                        mDictControl2Description[comboBox] = nNewParam;
                    }
                    else
                    {
                        // TextBox
                        TextBox textBox;
                        textBox = new System.Windows.Forms.TextBox();
                        textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                            | System.Windows.Forms.AnchorStyles.Right;
                        textBox.Location = new System.Drawing.Point(x1, y0 - 3);
                        textBox.Name = "textBox_" + desc.mName;
                        // Registered before the exchange call below, which looks up the
                        // description by this same index.
                        mDictControl2Description[textBox] = nNewParam;
                        textBox.Size = new System.Drawing.Size(283, 22);
                        textBox.TabIndex = ++n;

                        // Fills the text from the description according to its type, for example a
                        // double shown with mPrecision decimals.
                        ExchangeDataControl(true, textBox, nNewParam);

                        tabPage.Controls.Add(textBox);

                        // Besides attaching a validator, string and path rows set the text again
                        // from mStringValue, and path rows also get a Browse button.
                        switch (desc.mType)
                        {
                            case EXD_ConfigParameterType.eStringType:
                                textBox.Validating += textBoxString_Validating;
                                textBox.Text = desc.mStringValue;
                                break;
                            case EXD_ConfigParameterType.eDoubleType:
                                textBox.Validating += textBoxDouble_Validating;
                                break;
                            case EXD_ConfigParameterType.eIntType:
                                textBox.Validating += textBoxInt_Validating;
                                break;
                            case EXD_ConfigParameterType.ePathType:
                                textBox.Text = desc.mStringValue;
                                textBox.Validating += textBoxPath_Validating;
                                // buttonBrowse
                                Button buttonBrowse;
                                buttonBrowse = new System.Windows.Forms.Button();
                                buttonBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
                                buttonBrowse.Location = new System.Drawing.Point(xb, y0 - 3);
                                buttonBrowse.Name = "button_" + desc.mName;
                                buttonBrowse.Size = new System.Drawing.Size(75, 23);
                                buttonBrowse.TabIndex = ++n;
                                buttonBrowse.Text = Resources.String_Browse;
                                buttonBrowse.UseVisualStyleBackColor = true;
                                // The button is mapped to its text box so buttonBrowse_Click can
                                // find the box the chosen folder belongs in.
                                mBrowseButton2TextBox[buttonBrowse] = textBox;
                                buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
                                tabPage.Controls.Add(buttonBrowse);
                                break;
                        }
                        // Every text-box row advances by one row height, whatever the type,
                        // including path rows with a button.
                        y0 += dy;
                    }
                }
            }

            // tabPage
            tabPage.Location = new System.Drawing.Point(4, 5);
            // The page's Text is the section name, which FillGroups shows in the list box.
            tabPage.Name = "tabPage" + sectionName;
            tabPage.Padding = new System.Windows.Forms.Padding(3);
            tabPage.Size = new System.Drawing.Size(539, 450);
            tabPage.TabIndex = 4;
            tabPage.Text = sectionName;
            tabPage.ResumeLayout(false);
            return tabPage;
        }

        /// <summary>
        /// List index n selects tab page n; this holds because FillGroups adds the page titles in
        /// TabPages order.
        /// </summary>
        private void listBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxGroups.SelectedIndex >= 0 && listBoxGroups.SelectedIndex < tabControlGroups.TabPages.Count)
            {
                tabControlGroups.SelectedTab = tabControlGroups.TabPages[listBoxGroups.SelectedIndex];
                listBoxGroups.Focus();
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes with that result after the
        /// configuration is written.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            WriteConfiguration();
        }

        #endregion

        #region Variablen interaktieren
        /// <summary>
        /// The numeric order of these members must match the type codes the native library puts in
        /// mType.
        /// </summary>
        public enum EXD_ConfigParameterType { eStringType, eDoubleType, eIntType, eEnumType, ePathType, eBooleanType };

        /// <summary>
        /// Sequential layout with LPStr strings must match the native record field for field, or
        /// PtrToStructure reads the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TXR_ConfigParameterDescription
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string mName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string mSectionName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string mDisplayName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string mStringValue;
            [MarshalAs(UnmanagedType.LPStr)]
            public string mEnumValues;

            public EXD_ConfigParameterType mType;
            public double mValue;
            public double mMinValue;
            public double mMaxValue;
            public int mPrecision;
        };

        /// <summary>
        /// Parameter descriptions in native index order; each entry's position is the index stored
        /// in mDictControl2Description. Null until AddUserGroups finds at least one parameter.
        /// </summary>
        List<TXR_ConfigParameterDescription> mParameters;
        /// <summary>
        /// The native functions below provide the count of parameters, each description by index,
        /// and a setter that stores one value and can save to file.
        /// </summary>
        [DllImport("XDConfig.dll")]
        static extern void XRG_SetConfigurationParameterValue(IntPtr pDesc, IntPtr paramValue, double mValue, bool isSaveToFile);
        [DllImport("XDConfig.dll")]
        static extern int XRG_GetNConfigurationParameters();
        [DllImport("XDConfig.dll")]
        static extern IntPtr XRG_GetConfigurationParameterDescription(int index);
        /// <summary>
        /// alles von den Controls in die Variablen uebertragen
        /// </summary>
        private void WriteConfiguration()
        {
            // Null when the native library reported no parameters, so there is nothing to write.
            if (mParameters == null)
                return;
            // Copies the current control contents into mParameters before anything is sent.
            ExchangeData(false);

            // write out configurationParameter
            int count = mParameters.Count;
            // Only the call for the last parameter passes true for isSaveToFile, so the native
            // side is asked to save once, after every value is set.
            for (int n = 0; n < count; n++)
            {
                // string names
                EXD_UnicodeString strName = new EXD_UnicodeString();
                strName.mData = mParameters[n].mName;
                IntPtr nameIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(strName));
                Marshal.StructureToPtr(strName, nameIntPtr, true);

                // string value
                EXD_UnicodeString strValue = new EXD_UnicodeString();
                strValue.mData = mParameters[n].mStringValue;
                IntPtr valueIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(strValue));
                Marshal.StructureToPtr(strValue, valueIntPtr, true);

                // then C++
                XRG_SetConfigurationParameterValue(nameIntPtr, valueIntPtr,
                    mParameters[n].mValue,
                    n == count - 1);

                // Each unmanaged block is freed after the native call returns, within the same
                // loop pass.
                Marshal.FreeHGlobal(nameIntPtr);
                Marshal.FreeHGlobal(valueIntPtr);
            }
        }

        /// <summary>
        /// Walks every registered control and reads its value into the matching mParameters entry.
        /// </summary>
        private void ExchangeData(bool toForm)
        {
            foreach (KeyValuePair<Control, int> pair in mDictControl2Description)
            {
                ExchangeDataControl(false, pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Chooses the overload by the parameter's type and casts the control to match; when the
        /// cast gives null, the text box and combo box overloads return without doing anything.
        /// </summary>
        private void ExchangeDataControl(bool toForm, Control control, int descIndex)
        {
            // Description
            TXR_ConfigParameterDescription desc = mParameters[descIndex];
            // Ints and doubles both live in mValue; strings, paths and enums use mStringValue.
            switch (desc.mType)
            {
                case EXD_ConfigParameterType.eDoubleType:
                    ExchangeDataControl(toForm, control as TextBox, ref desc.mValue, desc.mPrecision);
                    break;
                case EXD_ConfigParameterType.eIntType:
                    ExchangeDataControl(toForm, control as TextBox, ref desc.mValue);
                    break;
                case EXD_ConfigParameterType.eBooleanType:
                    ExchangeDataControl(toForm, control as CheckBox, ref desc.mValue);
                    break;
                case EXD_ConfigParameterType.eEnumType:
                    ExchangeDataControl(toForm, control as ComboBox, ref desc.mStringValue, mParameters[descIndex].mEnumValues);
                    break;
                default:
                    ExchangeDataControl(toForm, control as TextBox, ref desc.mStringValue);
                    break;
            }
            // desc is a copy of a struct, so changes read from a control reach the list only by
            // storing the copy back.
            if (!toForm)
                mParameters[descIndex] = desc;
        }

        /// <summary>
        /// Moves an enum selection; items come from the semicolon-separated enumValues.
        /// </summary>
        private void ExchangeDataControl(bool toForm, ComboBox cb, ref string selectedValue, string enumValues)
        {
            if (cb == null)
                return;
            if (toForm)
            {
                // Rebuilding the items selects the entry equal to selectedValue; if none matches,
                // nothing is selected.
                cb.Items.Clear();
                foreach (string s in enumValues.Split(new char[] { ';' }).ToArray())
                {
                    int newItem = cb.Items.Add(s);
                    if (selectedValue == s)
                        cb.SelectedIndex = newItem;
                }
            }
            else
            {
                // With no selection the previous value is kept.
                if (cb.SelectedItem != null)
                    selectedValue = cb.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Moves a double; when writing to the control it is shown with exactly precision decimals.
        /// Returns false when the control is null or its text does not parse, leaving value
        /// unchanged.
        /// </summary>
        private bool ExchangeDataControl(bool toControl, TextBox textBox, ref double value, int precision)
        {
            if (textBox == null)
                return false;
            if (toControl)
            {
                // set precision
                string fmt = "{0:0.";
                // precision 2 builds "{0:0.00}", so 3.14159 is shown as "3.14".
                for (int n = 0; n < precision; n++)
                    fmt += "0";
                fmt += "}";
                textBox.Text = string.Format(fmt, value);
            }
            else
            {
                double tmpValue;
                if (!double.TryParse(textBox.Text, out tmpValue))
                    return false;
                value = tmpValue;
            }
            return true;
        }

        /// <summary>
        /// Uebertragung einer Int-Variable
        /// </summary>
        private bool ExchangeDataControl(bool toControl, TextBox textBox, ref double value)
        {
            // Returns false, changing nothing, when the text box is null.
            if (textBox == null)
                return false;
            if (toControl)
                textBox.Text = string.Format("{0}", value);
            else
            {
                // The text must parse as a whole number; "2.5" fails and the stored value stays as
                // it was.
                int tmpValue;
                if (!int.TryParse(textBox.Text, out tmpValue))
                    return false;
                value = tmpValue;
            }
            return true;
        }

        /// <summary>
        /// Uebertragung einer String-Variable.
        /// </summary>
        private void ExchangeDataControl(bool toControl, TextBox textBox, ref string value)
        {
            // Strings and paths move unchanged in both directions, with no trimming.
            if (toControl)
                textBox.Text = value;
            else
                value = textBox.Text;
        }


        /// <summary>
        /// Uebertragung einer Boolean-Variable
        /// </summary>
        private void ExchangeDataControl(bool toControl, CheckBox checkBox, ref double value)
        {
            // Any value whose integer part is not zero ticks the box; reading back stores exactly
            // 1 or 0.
            if (toControl)
                checkBox.Checked = (int)value != 0;
            else
                value = checkBox.Checked ? 1 : 0;
        }

        #endregion

        #region Methoden-Handler
        /// <summary>
        /// Opens the folder dialog at the path already typed, and replaces the text only when the
        /// user confirms with OK.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null || !mBrowseButton2TextBox.ContainsKey(button))
                return;
            TextBox tb = mBrowseButton2TextBox[button];
            folderBrowserDialog1.SelectedPath = tb.Text;
            DialogResult res = folderBrowserDialog1.ShowDialog();
            if (res == DialogResult.OK)
                tb.Text = folderBrowserDialog1.SelectedPath;
        }

        #endregion

        #region Methoden-Verwaltung
        /// <summary>
        /// Double and int fields share one checker; the flag picks which parse and message apply.
        /// </summary>
        private void textBoxDouble_Validating(object sender, CancelEventArgs e)
        {
            CheckTextBoxValue(sender as TextBox, e, true);
        }

        private void textBoxInt_Validating(object sender, CancelEventArgs e)
        {
            CheckTextBoxValue(sender as TextBox, e, false);
        }

        /// <summary>
        /// Parses the text, then checks it against the parameter's minimum and maximum. On failure
        /// it cancels Validating so focus stays, selects all the text and shows the message in
        /// labelError; on success it clears labelError.
        /// </summary>
        private void CheckTextBoxValue(TextBox tb, CancelEventArgs e, bool isDouble)
        {
            if (tb == null)
                return;
            // check input
            string errorMessage = string.Empty;
            // Only one of the two checks runs, chosen by isDouble.
            if ((isDouble && !IsLegalDoubleValue(tb, ref errorMessage)) ||
                (!isDouble && !IsLegalIntValue(tb, ref errorMessage)))
            {
                e.Cancel = true;
                tb.Select(0, tb.Text.Length);
                labelError.Text = errorMessage;
                return;
            }
            labelError.Text = string.Empty;
        }


        private void textBoxPath_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            // check input
            string trimText = tb.Text.Trim();
            // Text that is empty or only whitespace is refused.
            if (string.IsNullOrEmpty(trimText))
            {
                e.Cancel = true;
                labelError.Text = Resources.String_Path_is_empty;
            }
            else if (tb.Text.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                e.Cancel = true;
                labelError.Text = Resources.String_Path_contains_invalid_path_chars;
            }
            else
                labelError.Text = string.Empty;

            // On failure all text is selected so the user can retype it directly.
            if( e.Cancel)
                tb.Select(0, tb.Text.Length);
        }

        private void textBoxString_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            // validate
            // check input
            string trimText = tb.Text.Trim();
            // Empty or whitespace-only strings are refused, the same rule as for paths.
            if (string.IsNullOrEmpty(trimText))
            {
                e.Cancel = true;
                tb.Select(0, tb.Text.Length);
                labelError.Text = Resources.String_String_is_empty;
                return;
            }
            labelError.Text = string.Empty;
        }

        /// <summary>
        /// Fails with a type message when the text is not a double, otherwise applies the range
        /// check.
        /// </summary>
        private bool IsLegalDoubleValue(TextBox tb, ref string errorMessage)
        {
            double value = 0;
            if( !double.TryParse( tb.Text, out value))
            {
                errorMessage = Resources.String_Type_double_value;
                return false;
            }
            return IsValidRange(tb, value, ref errorMessage);
        }
        private bool IsLegalIntValue(TextBox tb, ref string errorMessage)
        {
            int value;
            if (!int.TryParse(tb.Text, out value))
            {
                errorMessage = Resources.String_Type_integer_value;
                return false;
            }
            return IsValidRange(tb, value, ref errorMessage);
        }
        /// <summary>
        /// Bounds are inclusive: with mMinValue 0 and mMaxValue 10, 10 passes and 10.5 fails with
        /// String_Value_Range filled with 0 and 10. A text box absent from mDictControl2Description
        /// always passes.
        /// </summary>
        private bool IsValidRange(TextBox tb, double value, ref string errorMessage)
        {
            if (mDictControl2Description.ContainsKey(tb))
            {
                TXR_ConfigParameterDescription desc = mParameters[mDictControl2Description[tb]];
                if (value < desc.mMinValue || value > desc.mMaxValue)
                {
                    errorMessage = string.Format(Resources.String_Value_Range,
                        desc.mMinValue, desc.mMaxValue);
                    return false;
                }
            }
            errorMessage = string.Empty;
            return true;
        }

        #endregion
    }
}
