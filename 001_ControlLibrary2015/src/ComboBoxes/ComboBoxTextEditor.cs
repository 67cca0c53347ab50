/*
 * Replaces the native ComboBox drop-down with a resizable popup that hosts a rich text box, so
 * long text can be edited in a larger area. ShowPopup copies the combo text into the editor. While
 * the popup is open, each editor change is copied back to the combo. _popup_Closed copies the
 * final editor text once more and raises DropDownClosed. The _changingText flag is raised around
 * every programmatic copy so that the combo's and the editor's TextChanged handlers do not feed
 * each other. Clicks, arrow keys and typing open the popup. Return, Ctrl+Enter, Escape and focus
 * loss close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.Design;
using ControlLibrary2015.ComboBoxes.DropDownControls;
using ControlLibrary2015.PopupControl;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.ComboBoxes
{
    [ToolboxBitmap(typeof(RichTextBox))]
    [ToolboxItem( true )]
    [ToolboxItemFilter("System.Windows.Forms")]
    [Description("Afiseaza un Combobox cu ajutorul caruia se pot edita texte foarte lungi.")]
[Designer(typeof(ControlDesigner_ComboBoxTextEditor))]
	public class ComboBoxTextEditor : ComboBox , System.ComponentModel.ISupportInitialize 
	{		
		/// <summary>
		/// Content hosted by _popup; it is built from this combo and exposes the richTextBox whose
		/// events the constructor subscribes to.
		/// </summary>
		internal DropDownControlComboBoxTextEditor _dropDownControl;
		/// <summary>
		/// ShowPopup applies the stored width and height and the binding context only on the first
		/// show, so later user resizing of the popup is kept.
		/// </summary>
		private bool firstTimeShowing=true;

		internal PopupControl.Popup _popup;
		private bool _suspendText;
		internal bool _showPopup;
		private bool _popupDroppedDown;
		private bool _autoSizePopupWidth;
		private bool _initializing;
		/// <summary>
		/// Starts true, so the first combo TextChanged is only consumed and does not open the
		/// popup.
		/// </summary>
		internal bool _changingText=true;
		private bool _dropDownOnTextChange=true;
		/// <summary>
		/// The combo text when the editor opened; Escape puts it back, since edits are copied live.
		/// </summary>
		private string _textBeforeEdit;
		private int _dropDownWidth=250;
		private int _comboHeight=17;
		private Color _borderColor=Color.Silver;
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// In DropDownList style the text must match an item, so the list is reduced to the
				// single new value before base.Text is set; _suspendText stops re-entry while that
				// happens.
				if(this.DropDownStyle==ComboBoxStyle.DropDownList)
				{
					if (this._suspendText)
					{
						return;
					}
					this._suspendText=true;
					this.Items.Clear();
					if(!Items.Contains(value))
					{
						this.Items.Add(value);
					}
					base.Text=value;
					this._suspendText=false;

				}
				else
				{
					base.Text=value;
				}
			}		
		}
		public Color BorderColor
		{
			get{return this._borderColor;}
			set{this._borderColor=value;}
		}
		/// <summary>
		/// Designer serialization pair: BorderColor is written only when it differs from Silver,
		/// and Reset restores Silver.
		/// </summary>
		public bool ShouldSerializeBorderColor()
		{
			return this.BorderColor!=Color.Silver;
		}
		public void ResetBorderColor()
		{
			this.BorderColor=Color.Silver;
		}
		[Category("Proprietatile mele")]
		[DefaultValue(false)]
		public bool AutoSizePopupWidth
		{
			get{return this._autoSizePopupWidth;}
			set{this._autoSizePopupWidth=value;}
		}
		[Category("Proprietatile mele")]
		[DefaultValue(true)]
		public bool DropDownOnTextChange
		{
			get{return this._dropDownOnTextChange;}
			set{this._dropDownOnTextChange=value;}
		}
		/// <summary>
		/// Tracks whether the popup is open, not the native list, which is never shown.
		/// </summary>
		public bool DroppedDown
		{
			get{return this._popupDroppedDown;}
			protected set{this._popupDroppedDown=value;}
		}
		[Category("Proprietatile mele")]
		public int DropDownWidth
		{
			get{return this._dropDownWidth;}
			set
			{
				// The native list width is pinned at 1; the real width lives on the popup.
				base.DropDownWidth=1;
				this._dropDownWidth=value;
				this._popup.Width=value;
				this._popup.Refresh();
				// A width set by hand in the designer outside BeginInit/EndInit turns auto-sizing
				// off.
				if((!this._initializing)&&(Functions.DesignMode))
				{
					this.AutoSizePopupWidth=false;
				}
			}
		}
		[Category("Proprietatile mele")]
		[DefaultValue(17)]
		public int ComboBoxHeight
		{
			get{return _comboHeight;}
			set
			{
				_comboHeight=value;
				// With wParam -1, CB_SETITEMHEIGHT sets the height of the selection field rather
				// than of list items.
				WindowsApi.WindowsApiFunctions.SendMessage(this.Handle,WindowsApi.Constants.CB_SETITEMHEIGHT, -1,ComboBoxHeight);
				this.Refresh();
			}
		}
		[Category("Proprietatile mele")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool PopupControlVisible
		{
			get{return this._showPopup;}
			// Any visible popup is closed first, so setting true re-shows it at the current
			// position.
			set
			{
				if(this._popup.Visible)
				{
					this._popup.Close(ToolStripDropDownCloseReason.ItemClicked);
				}
				this._showPopup=value;
				if(value)
				{
					this._popup.Show(this);
				}
				else
				{
					this._popup.Close(ToolStripDropDownCloseReason.ItemClicked);
				}
			}
		}

		/// <summary>
		/// These getter-only redeclarations hide list-related base members from the Properties
		/// window and from designer code.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboBox.ObjectCollection Items { get { return base.Items; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboBoxStyle DropDownStyle { get { return base.DropDownStyle; } }
		[Category("Proprietatile mele")]
		[DefaultValue(1)]
		[Browsable( false )]
		public new int DropDownHeight
		{
			get
			{
				return base.DropDownHeight;
			}
			set
			{
				
				base.DropDownHeight = value;		
			}
		}
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteStringCollection AutoCompleteCustomSource { get { return base.AutoCompleteCustomSource; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteSource AutoCompleteSource { get { return base.AutoCompleteSource; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DrawMode DrawMode { get { return base.DrawMode; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ItemHeight { get { return base.ItemHeight; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IntegralHeight { get { return base.IntegralHeight; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public object SelectedItem { get { return base.SelectedItem; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public object SelectedValue { get { return base.SelectedValue; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource { get { return base.DataSource; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DisplayMember { get { return base.DisplayMember; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ValueMember { get { return base.ValueMember; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int MaxDropDownItems { get { return base.MaxDropDownItems; } }
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FormattingEnabled { get { return base.FormattingEnabled; } }

        public ComboBoxTextEditor()
		{
			DropDownHeight=1;
			ComboBoxHeight=17;

			this._dropDownControl=new DropDownControlComboBoxTextEditor(this);
			this._popup=new PopupControl.Popup(this._dropDownControl);
			_popup.Resizable=true;
			// With AutoClose off, the popup does not close by itself on outside clicks. Closing is
			// driven by the focus, key and click handlers below.
			_popup.AutoClose=false;
			_popup.FocusOnOpen = true;
            _popup.ShowingAnimation = PopupAnimations.TopToBottom | PopupAnimations.Slide;
 			_popup.Closing+=_popup_Closing;

			_popup.Closed+=new ToolStripDropDownClosedEventHandler(_popup_Closed);
			_dropDownControl.richTextBox.LostFocus+=richTextBox_LostFocus;
			_dropDownControl.richTextBox.KeyDown+=richTextBox_KeyDown;
			_dropDownControl.richTextBox.TextChanged+=richTextBox_TextChanged;
			_popup.MaximumSize=Screen.PrimaryScreen.Bounds.Size;
		}
		public void ShowPopup()
		{
			// Removing before adding keeps exactly one handler attached however often the popup is
			// shown. The top-level control is hooked too when it differs from the form, for a form
			// nested inside another window.
			if(this.FindForm()!=null){this.FindForm().LocationChanged-=Parent_LocationChanged;}
			if(this.FindForm()!=null){this.FindForm().LocationChanged+=Parent_LocationChanged;}
			if(this.FindForm()!=this.TopLevelControl)
			{
				if(this.TopLevelControl!=null){this.TopLevelControl.LocationChanged-=Parent_LocationChanged;}
				if(this.TopLevelControl!=null){this.TopLevelControl.LocationChanged+=Parent_LocationChanged;}
			}

			
			this.OnDropDown(new EventArgs());
			
			if(firstTimeShowing)
			{
				this._popup.Width=this.DropDownWidth;
				if(this.DropDownHeight>10){this._popup.Height=this.DropDownHeight;}
				firstTimeShowing=false;
				this._dropDownControl.richTextBox.BindingContext=this.BindingContext;
			}

			// The combo caret position is captured before showing and moved into the editor
			// afterwards. Any exception from setting it is ignored.
			int locRichBox=this.SelectionStart;
			_popup.Show(this);
			// Guarded so that richTextBox_TextChanged does not copy the same text straight back
			// into the combo.
			this._changingText=true;
			this._dropDownControl.richTextBox.Text=this.Text;
			this._changingText=false;
			this._textBeforeEdit=this.Text;
			try{this._dropDownControl.richTextBox.SelectionStart=locRichBox;}
			catch{;}
			this._dropDownControl.richTextBox.Invalidate();
			this.Focus();
			this._dropDownControl.richTextBox.Focus();
			DroppedDown=true;


		}
		public void ClosePopup()
		{
			// ItemClicked is the one close reason that _popup_Closing always lets through.
			this._popup.Close(ToolStripDropDownCloseReason.ItemClicked);
		}

		public void BeginInit()
		{
			// While initializing, OnTextChanged does nothing and the DropDownWidth setter leaves
			// AutoSizePopupWidth alone.
			this._initializing=true;
		}
		public void EndInit()
		{
			this._initializing=false;
		}
      
        #region Control Methods

	
	protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);
				switch(e.KeyCode)
				{
					// Return closes an open popup; with the popup closed it sends Tab, moving
					// focus to the next control.
					case Keys.Return:
                    {
                        if(this._popup.Visible)
                        {this._popup.Close(ToolStripDropDownCloseReason.ItemClicked);}
                        else
                        {
                            if(e.KeyCode==Keys.Return)
                            {
                                SendKeys.Send("{Tab}");
                                e.Handled=true;
                                e.SuppressKeyPress=true;
                            }
                        }
                        break;
                    }
                    // Up and Down open the popup instead of stepping through items, and the key is
                    // marked handled either way.
                    case Keys.Down:
                    {
                        if(!this.DroppedDown)
                        {
                            this.ShowPopup();
                        }

                        e.Handled = true;
                        break;
                    }
                    case Keys.Up:
                    {
                        if(!this.DroppedDown)
                        {
                            this.ShowPopup();
                        }

                        e.Handled = true;
                        break;
                    }
				}
			}

	protected override void OnKeyPress(KeyPressEventArgs e)
			{
				base.OnKeyPress(e);
				// Swallows the Return character that follows the key handled in OnKeyDown.
				if(e.KeyChar=='\r'){e.Handled=true;}
			}


	protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus (e);
				// Focus moving into the popup must not close it.
				if(this._popup.Focused && this._popup.Visible)
				{
					return;
				}
				if(this.DroppedDown)
				{
					this._popup.Close();
				}
			}
	protected  override void OnResize(EventArgs e)
			{
				base.OnResize (e);
				WindowsApi.WindowsApiFunctions.SendMessage(this.Handle,WindowsApi.Constants.CB_SETITEMHEIGHT, -1,ComboBoxHeight);
				// In design mode the DropDownWidth setter clears auto-size, so the flag is set
				// back to keep the popup width following the combo width.
				if(this._autoSizePopupWidth){this.DropDownWidth=this.Width;this._autoSizePopupWidth=true;}
			}
	protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged (e);
				// Example: typing "a" with the popup closed and DropDownOnTextChange true opens
				// the popup, which copies "a" into the editor. With the popup already open, the
				// editor text is replaced instead. A raised _changingText flag is consumed and
				// nothing else happens.
				if((this.DropDownStyle==ComboBoxStyle.DropDownList)||(this._initializing)){return;}
				if(this._changingText)
				{
					this._changingText=false;
					return;
				}
				if((this.DropDownOnTextChange)&&(!this.DroppedDown))
				{
					this.ShowPopup();
					return;
				}
				this._dropDownControl.richTextBox.Text=this.Text;

			}


	protected override void WndProc(ref Message m)
			{
				// Left clicks toggle the popup and are not passed to the base, so the native list
				// never opens.
				if((m.Msg==WindowsApi.Constants.WM_LBUTTONDOWN)||(m.Msg==WindowsApi.Constants.WM_LBUTTONDBLCLK))
				{
					if(this.DroppedDown)
					{
						this.ClosePopup();
						return;
					}
					if(!this.Focused)
					{
						this.Focus();
					}
					this.ShowPopup();
					return;			
				}
				if(m.Msg==WindowsApi.Constants.WM_PAINT)
				{
					// The base paints first and the border is drawn over the result.
					base.WndProc(ref m);
					this.DrawBorder(this._borderColor,BorderStyle.FixedSingle,1);
					return;
				}
				base.WndProc (ref m);
			}
		#endregion

		#region Event Handlers
		private void _popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			// Other reasons, such as focus loss from the editor, are cancelled while the combo
			// itself has focus. With any other focus they fall through and the close goes ahead.
			if(e.CloseReason==ToolStripDropDownCloseReason.ItemClicked)
			{
				e.Cancel=false;
				return;
			}
			if(this.Focused)
			{
				e.Cancel=true;
				return;
			}

		}

		private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			this.DroppedDown=false;
			// If the text is unchanged, no TextChanged fires to consume the flag, so it is reset
			// explicitly afterwards.
			this._changingText=true;
			this.Text=this._dropDownControl.richTextBox.Text;
			this._changingText=false;
			this.OnDropDownClosed(new EventArgs());
		}

		private void richTextBox_LostFocus(object sender,EventArgs e)
		{
			// Focus returning from the editor to the combo keeps the popup open.
			if(this.Focused)
			{
				return;
			}
			if(this.DroppedDown)
			{
				this._popup.Close();
			}
		}

		private void richTextBox_KeyDown(object sender,KeyEventArgs e)
		{
			// Ctrl+Enter closes the popup and keeps the edited text.
			if((e.Modifiers==Keys.Control)&(e.KeyCode==Keys.Return))
			{
				this.ClosePopup();
				this._showPopup=false;
				e.Handled=true;
				e.SuppressKeyPress=true;
				return;
			}
			
			// _popup_Closed copies the editor text into the combo, so the editor is first given
			// the text it opened with.
			if(e.KeyCode==Keys.Escape)
			{
				this._dropDownControl.richTextBox.Text=this._textBeforeEdit;
				this._popup.Close(ToolStripDropDownCloseReason.ItemClicked);
				return;
			}
		}

		private void richTextBox_TextChanged(object sender,EventArgs e)
		{
			if(this._changingText)
			{
				return;
			}
			// The combo's OnTextChanged consumes this flag, so the copy neither reopens the popup
			// nor writes back into the editor.
			this._changingText=true;
			this.Text=this._dropDownControl.richTextBox.Text;
			this._changingText=false;
		}

		private void Parent_LocationChanged(object sender,EventArgs e)
		{
			// Showing the popup again at the combo moves it back under the control after the
			// window has moved.
			if(this.DroppedDown)
			{
				this._popup.Show(this);
			}
		}
		#endregion
	}
}
