/*
 * Provides a TextBox that paints a grey italic placeholder over itself whenever it is empty and
 * turns Enter into Tab. It also provides a numeric subclass that edits its text in overwrite style
 * against a mask. The mask comes from an IFormatValidator. The numeric and date validators below
 * derive a pattern, its delimiter characters, a blank value and a fill character from a format
 * string, and the key handlers consult these on every keystroke. Designer classes add smart-tag
 * action lists and paint the control name on the design surface. KeyboardSettings holds virtual
 * keyboard options and calls back into its owning RichTextBoxEx. A validator's Format must be
 * assigned before its pattern is usable, because the pattern is built only in the Format setter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.ObjectModel;
using System.Security.Permissions;

using System.ComponentModel.Design;

using System.Windows.Forms.Design;
using System.Collections.Generic;
using Svg;
using ControlLibrary2015.Forms;
using System.Drawing.Design;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.WindowsApi;
using MemberAttributes = System.CodeDom.MemberAttributes;
using Ionic.Zip;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing.Drawing2D;
using System.Linq;

namespace ControlLibrary2015.TextBoxes
{
   /// <summary>
   /// Virtual keyboard options for a RichTextBoxEx. The owner passed to the constructor must be
   /// non-null before ShowKeyboardButton is set, because that setter calls straight into it.
   /// </summary>
   [TypeConverter(typeof(GenericTypeConverter<KeyboardSettings>))]
    public class KeyboardSettings
    {
        /// <summary>
        /// Owner set only by the constructor; the ShowKeyboardButton setter dereferences it.
        /// </summary>
        internal RichTextBoxEx _parentControl = null;

        public Forms.Form_VirtualKeyboard.KeyboardFormat KeyboardFormat { get; set; } = Forms.Form_VirtualKeyboard.KeyboardFormat.FullKeyboardNoTitleBar;
        public Forms.Form_VirtualKeyboard.KeyboardPreferredPosition PreferredPosition { get; set; } = Forms.Form_VirtualKeyboard.KeyboardPreferredPosition.BottomLeft;

        public KeyboardSettings(RichTextBoxEx parentControl)
        {
            _parentControl = parentControl;
        }

        private bool _showKeyboardButton = false;

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowKeyboardButton
        {
            get { return _showKeyboardButton; }

            // The field is written before the owner's ShowKeyboardButton runs, so anything there
            // that reads this property already sees the new value.
            set
            {
                _showKeyboardButton = value;
                _parentControl.ShowKeyboardButton();
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowKeyboardOnEnter { get; set; }

        /// <summary>
        /// The ShouldSerialize/Reset pairs follow the designer naming convention, so a property is
        /// written to designer code only when it differs from its default.
        /// </summary>
        public bool ShouldSerializeKeyboardFormat()
        {
            return KeyboardFormat != Forms.Form_VirtualKeyboard.KeyboardFormat.FullKeyboardNoTitleBar;
        }
        /// <summary>
        /// Restores the same value that ShouldSerializeKeyboardFormat compares against, so after a
        /// reset nothing is serialized for this property.
        /// </summary>
        public void ResetKeyboardFormat()
        {
            KeyboardFormat = Form_VirtualKeyboard.KeyboardFormat.FullKeyboardNoTitleBar;
        }
        public bool ShouldSerializePreferredPosition()
        {
            return PreferredPosition !=Form_VirtualKeyboard.KeyboardPreferredPosition.BottomLeft;
        }
        public void ResetPrefferedPosition()
        {
            PreferredPosition = Form_VirtualKeyboard.KeyboardPreferredPosition.BottomLeft;
        }

       
        /// <summary>
        /// True as soon as any one setting differs from its default. A freshly constructed object
        /// returns false, so an untouched settings object adds nothing to the generated code.
        /// </summary>
        public bool ShouldSerialize()
        {
            return   ShowKeyboardButton || ShowKeyboardOnEnter ||  ShouldSerializeKeyboardFormat() || ShouldSerializePreferredPosition();
        }
    }

	/// <summary>
	/// TextBox-ul din care deriva celelaltle TextBox-uri din librarie
	/// </summary>
  
	[ToolboxItem(true)]
	[Description("Un TextBox de baza din care deriva celelalte TextBox-uri din librarie. Transmite automat Tab cand se apasa Enter.")]
	[Designer(typeof(ControlDesigner_TextBoxEx))]
	public class TextBoxEx : TextBox
	{
		        /// <summary>
		        /// Window message number checked in WndProc to redraw the placeholder after each
		        /// native paint.
		        /// </summary>
		        private const int WM_PAINT = 0x000F;
        private string _placeHolder = "";

        /// <summary>
        /// One pixel of margin on every side instead of the TextBox default.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get { return new Padding(1); }
        }

        [System.ComponentModel.DefaultValue("")]
        [Description("Textul care va fi afisat cand textbox - ul nu are text.")]
        public string PlaceHolder
        {
            get
            {
                return _placeHolder;
            }
            set
            {
                // Redraws at once so a new placeholder shows without waiting for a paint; nothing
                // is drawn while the box holds text.
                _placeHolder = value;
                DrawPlaceHolder();
            }
        }
        /// <summary>
        /// The native paint runs first and the placeholder is drawn over it. Reversing the order
        /// would let the native paint erase the placeholder.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT)
            {
                DrawPlaceHolder();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Asks the native edit control for a zero left margin. This belongs to the native
            // window, so it is re-sent each time a handle is created.
            WindowsApiFunctions.SendMessage(Handle, WindowsApiFunctions.EM_SETMARGINS, WindowsApiFunctions.EC_LEFTMARGIN, 0);
        }

        /// <summary>
        /// Draws only when Text is empty and PlaceHolder is not, using CreateGraphics outside the
        /// normal paint pipeline. The drawing therefore survives only until the next native paint,
        /// which is why WndProc calls this again. The font is italic at the larger of 8 and the
        /// control size minus 5: 8.25 gives 8 and 14 gives 9. Only Left alignment draws on the
        /// left; Center and Right both draw right-aligned.
        /// </summary>
        private void DrawPlaceHolder()
        {
            if (Text.Length == 0)
            {
                if (Functions.IsNullOrEmpty(PlaceHolder))
                    return;
                using (Graphics g = this.CreateGraphics())
                {
                    using (Font f2 = new Font(Font.Name, Math.Max(8f, Font.Size - 5f), FontStyle.Italic))
                    {
                        int spaceWidth = (int)g.MeasureString(" ", f2).Width;// in order to emulate the same look as windows cue banner we add a space at the beginning
                        var rect = this.ClientRectangle;
                        // Only X moves, so the text starts one space width in from the left edge.
                        rect.X += spaceWidth;
                        TextRenderer.DrawText(g, PlaceHolder, f2, rect, Color.Silver,
    TextFormatFlags.VerticalCenter | (TextAlign == HorizontalAlignment.Left ? TextFormatFlags.Left : TextFormatFlags.Right));

                    }
                }
            }
        }

        /// <summary>
        /// When the text becomes empty the placeholder reappears. When text is typed into an empty
        /// box this draws nothing, and the native repaint removes the old placeholder.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DrawPlaceHolder();
        }


        [System.ComponentModel.DefaultValue(true)]
        public bool UseEnterAsTab
        {
            get; set;
        } = true;

        /// <summary>
        /// Enter queues a Tab through SendKeys, which moves focus to the next control. The base
        /// call is skipped, so PreviewKeyDown is not raised for Enter. Every other key goes to the
        /// base as usual.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if(UseEnterAsTab)
                if (e.KeyCode == Keys.Return)
                {
                    SendKeys.Send("{Tab}");
                    return;
                }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Another name for AutoSize; reading and writing it reads and writes AutoSize.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool AutoSizeMode
        {
            get { return this.AutoSize; }
            set { base.AutoSize = value; }
        }
	}

    /// <summary>
    /// Smart-tag list for TextBoxEx. Property items are bound by name to the public Name and Text
    /// properties below. It also serves as descriptor context, service provider and editor service,
    /// so UI type editors can run against it.
    /// </summary>
    public class DesignerActionList_TextBoxEx : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        private TextBoxEx _textBox = null;
        public TextBoxEx TextBoxEx { get { return _textBox; } }
        internal DesignerActionUIService _designerActionUISvc = null;
        internal IDesignerHost _hostSvc;
        internal IComponentChangeService _compSvc;
        internal PropertyDescriptor _propDescriptor;
        internal int _informationCategoryIndex;

      

        public DesignerActionList_TextBoxEx(IComponent component)
            : base(component)
        {
            // The cast gives null for a component that is not a TextBoxEx, and then the Name and
            // Text getters would throw. The service lookups need the component to be sited, which
            // holds at design time.
            _textBox = component as TextBoxEx;
            _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            _hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            _compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            // Enable the "AutoShow" property of the base class so that
            // the action list items pop up by default when the developer
            // adds the control to the form.
            this.AutoShow = true;
        }

        /// <summary>
        /// Items.Add returns each item's index, so Appearance gets 0 and Information gets 1. That 1
        /// is kept so a subclass can insert its own header in front of Information.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem("Appearance"));
            _informationCategoryIndex = items.Add(new DesignerActionHeaderItem("Information"));

            items.Add(new DesignerActionPropertyItem("Name", "Name", "Appearance"));
            items.Add(new DesignerActionPropertyItem("Text", "Text", "Appearance"));

            items.Add(new DesignerActionTextItem("Copyright © 2016 Northwind Labs", "Information"));

            return items;
        }

        public string Name
        {
            get { return TextBoxEx.Name; }
            set
            {
                // Setting through the PropertyDescriptor, not directly, lets the designer see the
                // change as a component change. It also records the descriptor that the
                // ITypeDescriptorContext.PropertyDescriptor member reports.
                PropDescriptor = TypeDescriptor.GetProperties(TextBoxEx)["Name"];
                PropDescriptor.SetValue(Component, value);
            }
        }

        public virtual string Text
        {
            get { return TextBoxEx.Text; }
            set
            {
                PropDescriptor = TypeDescriptor.GetProperties(TextBoxEx)["Text"];
                PropDescriptor.SetValue(TextBoxEx, value);
            }
        }

        /// <summary>
        /// Writes BackColor back to its current value through its descriptor, so the designer goes
        /// through a change without the color moving.
        /// </summary>
        private void HackInvalidateDesigner()
        {
            // invalidate somehow
            PropDescriptor = TypeDescriptor.GetProperties(Component)["BackColor"];
            PropDescriptor.SetValue(Component, TextBoxEx.BackColor);
        }

        // ITypeDescriptorContext interface
        IContainer ITypeDescriptorContext.Container { get { return base.Component.Site.Container; } }
        object ITypeDescriptorContext.Instance { get { return base.Component; } }
        /// <summary>
        /// Reports the change with the component itself as both old and new value, using whichever
        /// descriptor was set last.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged() { object component = (TextBoxEx)base.Component; _compSvc.OnComponentChanged(component, PropDescriptor, component, component); }
        /// <summary>
        /// Always returns true, so an editor is never told that the change was refused.
        /// </summary>
        bool ITypeDescriptorContext.OnComponentChanging() { _compSvc.OnComponentChanging(base.Component, PropDescriptor); return true; }
        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return PropDescriptor; } }
        public PropertyDescriptor PropDescriptor { get { return _propDescriptor; } set { _propDescriptor = value; } }

        // IServiceProvider interface
        object IServiceProvider.GetService(Type serviceType)
        {
            // Editors that ask for the editor service get this object; every other request goes to
            // the designer host.
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
                return this;
            return _hostSvc.GetService(serviceType);
        }

        // IWindowsFormsEditorService interface
        void IWindowsFormsEditorService.CloseDropDown() { }
        void IWindowsFormsEditorService.DropDownControl(Control control) { }

        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }
    }

    /// <summary>
    /// The base constructor has already run the same service lookups; this constructor repeats them
    /// and also casts the component to TextBoxNumeric.
    /// </summary>
    public class DesignerActionList_TextBoxNumeric : DesignerActionList_TextBoxEx, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        private TextBoxNumeric _textBox = null;
        public TextBoxNumeric TextBoxNumeric { get { return _textBox; } }
        public DesignerActionList_TextBoxNumeric(IComponent component)
            : base(component)
        {
            _textBox = component as TextBoxNumeric;
            _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            _hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            _compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            // Enable the "AutoShow" property of the base class so that
            // the action list items pop up by default when the developer
            // adds the control to the form.
            this.AutoShow = true;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = base.GetSortedActionItems();
            // Inserting at the saved index moves Information from 1 to 2, so the order becomes
            // Appearance, Format, Information.
            items.Insert(_informationCategoryIndex, new DesignerActionHeaderItem("Format"));
            items.Add(new DesignerActionPropertyItem("Format", "Format", "Format"));
            return items;
        }

        /// <summary>
        /// Sets Text through the descriptor so the designer records the change, in the same way as
        /// the Format property below.
        /// </summary>
        public override string Text
        {
            get { return TextBoxNumeric.Text; }
            set { _propDescriptor = TypeDescriptor.GetProperties(TextBoxNumeric)["Text"]; _propDescriptor.SetValue(TextBoxNumeric, value); }
        }

        public string Format
        {
            get { return TextBoxNumeric.Format; }
            set { _propDescriptor = TypeDescriptor.GetProperties(TextBoxNumeric)["Format"]; _propDescriptor.SetValue(TextBoxNumeric, value); }
        }
    }

    /// <summary>
    /// The action list is built on first access and cached in the field, so later reads return the
    /// same collection.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_TextBoxEx : ControlDesigner_Base
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_TextBoxEx(Component));
                }
                return actionLists;
            }
        }

        /// <summary>
        /// The default initialization fills Text with the component name; clearing it leaves the
        /// new control empty so the placeholder or name hint can show.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            Control.Text = "";
        }

        /// <summary>
        /// Shows the control name in grey italic only when both Text and PlaceHolder are empty. The
        /// font size is the larger of 8 and the control font size minus 5, as for the runtime
        /// placeholder.
        /// </summary>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);

            if (String.IsNullOrEmpty(Control.Text) && Functions.IsNullOrEmpty((Control as TextBoxEx).PlaceHolder))
            {
                var size = Math.Max(8f, Control.Font.Size - 5f);
                using (var f = new Font(Control.Font.Name, size, FontStyle.Italic))
                {
                    pe.Graphics.DrawString(Control.Name, f, Brushes.Gray, Control.DisplayRectangle);
                }
            }
        }
    }

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_TextBoxNumeric : ControlDesigner_TextBoxEx
    {
        /// <summary>
        /// A separate cache from the base designer's. Because this getter overrides the base one,
        /// only the numeric list is returned, and that list still carries the base items through
        /// GetSortedActionItems.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_TextBoxNumeric(Component));
                }
                return actionLists;
            }
        }
    }

    [ToolboxItem(true)]
    [Designer(typeof(ControlDesigner_TextBoxNumeric))]
    public class TextBoxNumeric : TextBoxEx
    {
        /// <summary>
        /// Format is assigned while FormatValidator is still null, so only the field is stored.
        /// Then the validator is created and given the same format, which builds its pattern. The
        /// existing Text is not reformatted here.
        /// </summary>
        public TextBoxNumeric()
        {
            Format = "N2";
            TextAlign = HorizontalAlignment.Right;
            FormatValidator = new NumericFormatValidator();
            FormatValidator.Format = this.Format;
        }

        private string _format = "";
        [System.ComponentModel.DefaultValue("N2")]
        [Description("Masca de formatare.")]
        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                // With a validator present the current text is reformatted at once. For example
                // "1234.5" under N2 becomes "1 234.50", because the numeric validator groups with
                // a space.
                _format = value;
                if (FormatValidator != null)
                {
                    FormatValidator.Format = value;
                    UpdateDisplayValue(this.Text);
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid but serialized by content. When it is null or its Format
        /// is empty, the key handlers return early and text stays as typed.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [TypeConverter(typeof(GenericTypeConverter<IFormatValidator>))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IFormatValidator FormatValidator { get; set; }

        /// <summary>
        /// With an empty mask format the text is stored unchanged. Assignments go to base.Text so
        /// this method does not call itself.
        /// </summary>
        private void UpdateDisplayValue(string text)
        {
            if (FormatValidator != null && FormatValidator.Format != "")
            {
                base.Text = FormatValidator.GetFormattedValue(text);
            }
            else
                base.Text = text;
        }

        /// <summary>
        /// Hides the base Text rather than overriding it, so only assignments made through a
        /// TextBoxNumeric reference are formatted. The key handlers write base.Text directly so
        /// their intermediate edits are not reformatted mid-keystroke.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set { UpdateDisplayValue(value); }
        }

        private bool numLockWasPressed;
        /// <summary>
        /// Remembers whether NumLock was on when focus arrived and switches it on if it was not, so
        /// the keypad types digits.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            numLockWasPressed = Control.IsKeyLocked(System.Windows.Forms.Keys.NumLock);
            if (!numLockWasPressed)
            {
                Functions.Keyboard.EnableNumLock();
            }
        }

        /// <summary>
        /// Turns NumLock off again only if it was off on entry, returning it to its earlier state.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (!numLockWasPressed)
            {
                Functions.Keyboard.DisableNumLock();
            }
        }

        /// <summary>
        /// Edits in overwrite style against the mask. A non-digit that occurs in the pattern moves
        /// the caret instead of being inserted. A digit replaces the character at the caret where
        /// needed, and the native control then inserts it. Everything else is swallowed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (FormatValidator == null || FormatValidator.Format == "")
                return;

            int pos = SelectionStart;
            char c = e.KeyChar;

            // With the caret already at MaxLength there is no room left, so the character is
            // dropped.
            if (SelectionStart == MaxLength)
            {
                e.Handled = true;
                return;
            }

            if (!Char.IsDigit(c) && FormatValidator.FormatPattern.Contains(c))
            {
                if (FormatValidator.FormatType == FormatType.Numeric)
                {
                    string decimalSeparator = "."; // the mask's fixed separator, as in NumericFormatValidator
                    int indexDecimalSeparator = Text.IndexOf(decimalSeparator);

                    // Typing the separator when the text already has one jumps the caret just past
                    // it. With "12.50" and the caret anywhere, '.' puts the caret at 3.
                    if (indexDecimalSeparator > -1 && c.ToString() == decimalSeparator)
                    {
                        pos = indexDecimalSeparator + 1;
                    }
                    else
                        pos += 1;
                }
                else
                    pos += 1;

                SelectionStart = pos;
                e.Handled = true;
                return;
            }

            if (Char.IsDigit(c))
            {
                // Leaving Handled false lets the native control insert the digit at the caret once
                // the adjustments below are done.
                e.Handled = false;

                if (FormatValidator.FormatType == FormatType.Numeric)
                {
                    string decimalSeparator = "."; // the mask's fixed separator
                    int indexDecimalSeparator = Text.IndexOf(decimalSeparator);
                    // In the decimals the character at the caret is removed first so the count of
                    // decimals is kept. For "12.50" with the caret at 3, typing 7 removes '5' to
                    // give "12.0", and the insertion then gives "12.70". With the caret at the
                    // end, the last decimal is removed instead: "12.50" becomes "12.57".
                    if (SelectionStart > indexDecimalSeparator && indexDecimalSeparator > -1)
                    {
                        if (SelectionStart == Text.Length)
                            pos -= 1;
                        base.Text = Text.Remove(pos, 1);
                    }
                    else
                    {
                        // With the whole text selected the digit replaces it. This goes through
                        // the formatting Text setter, so typing 7 gives "7.00" with the caret
                        // after the 7. In any other integer-part case the digit is simply
                        // inserted.
                        if (SelectionLength == Text.Length)
                        {
                            Text = c.ToString();
                            SelectionStart = 1;
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else
                {
                    // In a date mask, a delimiter under the caret is skipped first, then the next
                    // character is removed so the typed digit takes its place. At the end of the
                    // text there is nothing left to overwrite, so the digit is dropped.
                    if (pos == Text.Length)
                    {
                        e.Handled = true;
                        return;
                    }
                    // For example, with "12.05.2020", the caret at 2 and 7 typed, the '.' is
                    // skipped, the '0' at 3 is removed, and the insertion gives "12.75.2020".
                    if (FormatValidator.FormatPattern[pos] == Text[pos])
                        pos += 1;
                    base.Text = Text.Remove(pos, 1);
                }

                SelectionStart = pos;
                return;
            }

            // Reached by any character that is neither a digit nor found in the pattern; it is
            // consumed without being inserted.
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base class already sent Tab for Enter; here the key is only suppressed so no
            // beep or newline follows and no mask logic runs.
            if (UseEnterAsTab && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            base.OnKeyDown(e);

            // Without a usable mask the key is left entirely to the base control.
            if (FormatValidator == null || FormatValidator.Format == "")
                return;

            int pos = SelectionStart;


            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Deleting an all-selected text leaves the blank mask, "0.00" under N2 or "  .  .
                // " for dd.MM.yyyy.
                if (SelectionLength == Text.Length)
                {
                    base.Text = FormatValidator.EmptyValue;
                    e.Handled = true;
                    return;
                }

                // Backspace with nothing selected works on the character before the caret; at
                // position 0 there is nothing to remove and the key is consumed. A selection is
                // cleared as Delete clears it.
                if (e.KeyCode == Keys.Back && SelectionLength == 0)
                {
                    if (pos > 0)
                        pos -= 1;
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }

                // A caret at or past the end is left to the native control, which has nothing to
                // delete there.
                if (pos >= MaxLength || pos >= Text.Length)
                    return;

                // A delimiter is never removed. Delete steps over it, and Backspace leaves the
                // caret in front of it. For "12.50", Backspace with the caret at 3 only moves the
                // caret to 2.
                if (FormatValidator.FormatDelimiters.Contains(Text[pos].ToString()))
                {
                    if (e.KeyCode == Keys.Delete)
                        pos += 1;
                    SelectionStart = Math.Min(pos, Text.Length);
                    e.Handled = true;
                    return;
                }

                // With no selection the single character at the adjusted position is the one
                // removed.
                int selectedChars = SelectionLength;
                if (selectedChars == 0)
                    selectedChars = 1;

                string selectedCharsString = Text.Substring(pos, selectedChars);
                string textAfterRemove = Text.Remove(pos, selectedChars);


                string charsAfterRemove = "";
                if (FormatValidator.FormatType == FormatType.Numeric)
                {
                    string decimalSeparator = "."; // the mask's fixed separator
                    int indexDecimalSeparator = Text.IndexOf(decimalSeparator);

                    // Taken when the removed range includes the separator or the caret is already
                    // in the decimals.
                    if (selectedCharsString.Contains(decimalSeparator) || SelectionStart > indexDecimalSeparator)
                    {
                        if (indexDecimalSeparator > -1)
                        {
                            // Each removed decimal becomes the pattern character, or EmptyChar
                            // when it does not match, so the decimals are filled instead of
                            // shortened. Integer digits in the range are dropped. For example,
                            // selecting "2.5" in "12.50" and deleting gives "1.00".
                            for (int i = Math.Max(pos, indexDecimalSeparator + 1); i < pos + selectedChars; i++)
                            {
                                if (Text[i] == FormatValidator.FormatPattern[Text.Length - i])
                                    charsAfterRemove += FormatValidator.FormatPattern[Text.Length - i];
                                else
                                    charsAfterRemove += FormatValidator.EmptyChar;
                            }

                            if (selectedCharsString.Contains(decimalSeparator))
                                base.Text = Text.Substring(0, pos) + Text.Substring(indexDecimalSeparator, 1) + charsAfterRemove + Text.Substring(pos + selectedChars);
                            else
                                base.Text = Text.Substring(0, pos) + charsAfterRemove + Text.Substring(pos + selectedChars);

                            // A single Delete moves the caret forward past the character just
                            // filled, as a normal Delete appears to do. For example, Delete at 3
                            // in "12.50" gives "12.00" with the caret at 4.
                            if (selectedChars == 1 && e.KeyCode == Keys.Delete)
                                pos += 1;

                            SelectionStart = Math.Min(pos, Text.Length);
                            SelectionLength = 0;
                            e.Handled = true;
                            return;
                        }
                    }

                    // In the integer part, characters are simply removed and the caret stays put:
                    // Delete at 0 in "12.50" gives "2.50".
                    e.Handled = true;
                    base.Text = textAfterRemove;
                    SelectionStart = Math.Min(pos, Text.Length);
                    SelectionLength = 0;
                    return;
                }
                else
                {
                    // In a date, removed characters become the blank fill while literal pattern
                    // characters are kept, so positions never shift. For example, Backspace after
                    // "12" in "12.05.2020" gives "1 .05.2020" with the caret at 1.
                    for (int i = pos; i < pos + selectedChars; i++)
                    {
                        if (Text[i] == FormatValidator.FormatPattern[i])
                            charsAfterRemove += FormatValidator.FormatPattern[i];
                        else
                            charsAfterRemove += FormatValidator.EmptyChar;
                    }

                    base.Text = Text.Substring(0, pos) + charsAfterRemove + Text.Substring(pos + selectedChars);

                    if (selectedChars == 1 && e.KeyCode == Keys.Delete)
                        pos += 1;

                    SelectionStart = Math.Min(pos, Text.Length);
                    SelectionLength = 0;
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Reformats the text whenever focus leaves. Cancel is forced to false, so validation here
        /// never holds focus.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            this.UpdateDisplayValue(this.Text);
            e.Cancel = false;
        }
    }

    /// <summary>
    /// The '.' separator and ' ' grouping are fixed in the constructor and do not depend on the
    /// current culture. The numeric key handlers rely on that '.'.
    /// </summary>
    public class NumericFormatValidator : IFormatValidator
    {
        public NumericFormatValidator()
        {
            _nfi = new System.Globalization.NumberFormatInfo();
             _nfi.CurrencyDecimalSeparator = ".";
             _nfi.NumberDecimalSeparator = ".";

             _nfi.CurrencyGroupSeparator = " ";
             _nfi.NumberGroupSeparator = " ";
        }

        /// <summary>
        /// The pattern is the format applied to zero, for example N2 gives "0.00" and N0 gives "0".
        /// An invalid format falls back to "0.00". The blank value equals the pattern, and every
        /// distinct non-digit in it becomes a delimiter, so N2 yields only ".".
        /// </summary>
        internal void UpdateFormatPatternAndDelimiters()
        {
            try
            {
                _formatPattern = String.Format(_nfi, "{0:" + Format + "}", 0f);
            }
            catch(Exception)
            {
                _formatPattern = _defaultFormatPattern;
            }


                _formatDelimiters.Clear();
            _emptyValue = _formatPattern;

            foreach (char c in _formatPattern.ToCharArray())
            {
                if (!Char.IsDigit(c) && !_formatDelimiters.Contains(c.ToString()))
                    _formatDelimiters.Add(c.ToString());
            }

            // This stores the position of the current culture's decimal separator in the pattern,
            // not a count. "0.00" gives 1 when that separator is '.', and -1 when it is ','.
            _decimalPlaces = _formatPattern.IndexOf(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        internal string _defaultFormat = "N2";

        System.Globalization.NumberFormatInfo _nfi;
        private List<char> _formatReplaceableChars = new List<char>() { '0' };
        
        /// <summary>
        /// Formatted with the current culture and used only until Format is first assigned; after
        /// that the pattern replaces it.
        /// </summary>
        string _emptyValue = String.Format("{0:N2}", 0f);
        char _emptyChar = '0';

        
        
        internal string _defaultFormatPattern = "0.00";

        [System.ComponentModel.DefaultValue("N2")]
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                UpdateFormatPatternAndDelimiters();
            }
        }

        int _decimalPlaces = 2;

        string _format = "N2";

        /// <summary>
        /// Parses with any number style under the fixed separators, so "1 234.5" under N2 gives "1
        /// 234.50". Empty or unparseable text, such as "abc", gives the blank value.
        /// </summary>
        public string GetFormattedValue(string text)
        {
            decimal d;
            if (decimal.TryParse(text, System.Globalization.NumberStyles.Any, _nfi, out d))
            {
                return d.ToString(_format, _nfi);
            }
            else
                return _emptyValue;
        }

        public string EmptyValue 
        { 
            get { return _emptyValue; }
        }

        internal string _formatPattern = "";
        public string FormatPattern
        {
            get { return _formatPattern; }
        }

        public FormatType FormatType
        {
            get { return FormatType.Numeric; }
        }

        internal List<string> _formatDelimiters = new List<string>();

        public List<string> FormatDelimiters
        {
            get { return _formatDelimiters; }
        }

        public List<char> FormatReplaceableChars
        {
            get { return _formatReplaceableChars; }
        }

        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
        }

        public char EmptyChar
        {
            get { return _emptyChar; }
        }

        /// <summary>
        /// Returns the class name, for example "NumericFormatValidator".
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// Builds a date mask in which letters and spaces of the pattern are blank positions and every
    /// other character is a kept delimiter.
    /// </summary>
    public class DateTimeFormatValidator : IFormatValidator
    {
        public string EmptyValue 
        { 
            get { return _emptyValue; }  
        }

        internal string _defaultFormat = "dd.MM.yyyy";

        /// <summary>
        /// Blank value for dd.MM.yyyy, used until Format is first assigned.
        /// </summary>
        string _emptyValue = "  .  .    ";
        char _emptyChar = ' ';
        
        private List<char> _formatReplaceableChars = new List<char>();
        readonly ReadOnlyCollection<char> _dateTimeFormats = new ReadOnlyCollection<char>(new char[] {'d', 'M', 'y', 'H', 'm', 's', 'f', 't'});

        internal string _defaultFormatPattern = "dd.MM.yyyy";

        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                UpdateFormatPatternAndDelimiters();
            }
        }

        string _format = "";

        internal string _formatPattern = "";
        public string FormatPattern
        {
            get { return _formatPattern; }
        }

        public FormatType FormatType
        {
            get { return FormatType.DateTime; }
        }

        internal List<string> _formatDelimiters = new List<string>();

        public List<string> FormatDelimiters
        {
            get { return _formatDelimiters; }
        }

        public List<char> FormatReplaceableChars
        {
            get { return _formatReplaceableChars; }
        }

        public char EmptyChar
        {
            get { return _emptyChar; }
        }

        /// <summary>
        /// A format that comes out of formatting unchanged, such as "---", has no specifier letters
        /// and falls back to dd.MM.yyyy, as does a format that throws. Single-letter standard
        /// formats are then expanded, so the delimiters come from the real pattern. For example
        /// "dd.MM.yyyy" gives the blank value "  .  .    " and the delimiter list ".".
        /// </summary>
        internal void UpdateFormatPatternAndDelimiters()
        {
            try
            {
                _formatPattern = _format;
                if (String.Format("{0:" + Format + "}", DateTime.Now) == Format)
                    _formatPattern = _defaultFormat;
            }
            catch (Exception)
            {
                _formatPattern = _defaultFormat;
            }
            _formatPattern = GetRealFormat(_formatPattern);

            _formatDelimiters.Clear();
            _emptyValue = "";
            foreach (char c in _formatPattern.ToCharArray())
            {
                if (_dateTimeFormats.Contains(c) || c == ' ')
                    _emptyValue += " ";
                else
                {
                    if (!_formatDelimiters.Contains(c.ToString()))
                        _formatDelimiters.Add(c.ToString());
                    _emptyValue += c.ToString();
                }
            }
        }

        /// <summary>
        /// Expands a one-character standard format to the full pattern of the given culture, or of
        /// the current culture when none is given. Any other single character throws
        /// FormatException. Longer strings are returned unchanged.
        /// </summary>
        internal static string GetRealFormat(string format, System.Globalization.DateTimeFormatInfo dtfi = null)
        {
            if (dtfi == null)
                dtfi = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;

            if (format.Length == 1)
            {
                char ch = format[0];
                switch (ch)
                {
                    case 'D':
                        return dtfi.LongDatePattern;
                    case 'F':
                        return dtfi.FullDateTimePattern;
                    case 'G':
                        return dtfi.ShortDatePattern + " " + dtfi.LongTimePattern;
                    case 'M':
                    case 'm':

                        return dtfi.MonthDayPattern;

                    case 'O':
                    case 'o':
                        // The round-trip pattern is fixed rather than culture-dependent, so it is
                        // written out here.
                        return "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffK";
                    case 'R':
                    case 'r':
                        return dtfi.RFC1123Pattern;
                    case 'T':
                        return dtfi.LongTimePattern;
                    case 'U':
                        return dtfi.FullDateTimePattern;
                    case 'Y':
                    case 'y':
                        return dtfi.YearMonthPattern;
                    case 'd':
                        return dtfi.ShortDatePattern;
                    case 'f':
                        return dtfi.LongDatePattern + " " + dtfi.ShortTimePattern;
                    case 'g':
                        return dtfi.ShortDatePattern + " " + dtfi.ShortTimePattern;
                    case 's':
                        return dtfi.SortableDateTimePattern;
                    case 't':
                        return dtfi.ShortTimePattern;
                    case 'u':
                        return dtfi.UniversalSortableDateTimePattern;
                }
                throw new FormatException("Invalid format specified!");
            }
            return format;
        }

        public string GetFormattedValue(string text)
        {
            DateTime dt;
            // Parses with the mask's own pattern first, then with the current culture; text that
            // parses with neither becomes the blank mask rather than keeping what was typed.
            if (DateTime.TryParseExact(text, _formatPattern, null, System.Globalization.DateTimeStyles.None, out dt) || DateTime.TryParse(text, out dt))
            {
                // The output always follows the mask pattern. For example, "1.5.2020" fails the
                // exact parse for dd.MM.yyyy, but if the current culture reads it as 1 May it
                // comes back as "01.05.2020".
                return String.Format("{0:" + _formatPattern + "}", dt);
            }
            else
                return _emptyValue;
        }

        /// <summary>
        /// Returns the class name, for example "DateTimeFormatValidator".
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
