/*
 * Lets the user move and resize registered WinForms controls at runtime, and exposes this in the
 * designer as an EnableMove extender property. Registering a control stores its settings in
 * _controls, hooks its Click, DoubleClick and PreviewKeyDown events, and hooks its parent's mouse
 * events for rubber-band selection. Selecting a control attaches its mouse-drag handlers and
 * creates eight small Label handles on its parent. Dragging the control moves the whole selection,
 * dragging a handle resizes it through ChangeSelectionBounds, and arrow keys nudge or, with Shift,
 * resize. The _dragging flag and the _delta fields are shared by all of these paths, and DragEnded
 * and MouseDragging report progress with the helper as sender so handlers can read DeltaX and
 * DeltaY.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary2015.Helpers
{
    [ProvideProperty("EnableMove", typeof(Control))]
    [System.ComponentModel.Description(@"Componenta ce permite mutarea controalelor la runtime.
In principiu e folosita pentru configurarea rapoartelor.")]
    public partial class DragHelper : Component, IExtenderProvider
    {
        #region Events

        /// <summary>
        /// Raised when a keyboard nudge or resize, or a mouse move or resize, completes; the sender
        /// is this helper, not the moved control.
        /// </summary>
        public event DragHelperEventHandler DragEnded;
        public event EventHandler AddedControlToSelection;
        /// <summary>
        /// Raised on every mouse-move step while a control or a handle is being dragged.
        /// </summary>
        public event DragHelperEventHandler MouseDragging;
        #endregion

        #region Constants
        /// <summary>
        /// Side length in pixels of each square handle; it is also used as the margin when placing
        /// the handles around a control.
        /// </summary>
        private const int BOX_SIZE = 8;
        #endregion

        #region Fields
        /// <summary>
        /// True from a left mouse-down on a selected control or handle until the matching mouse-up;
        /// control drags and handle resizes share it, so only one gesture runs at a time.
        /// </summary>
        private bool _dragging;
        private bool _dragged;
        /// <summary>
        /// Location of the dragged control, refreshed on every mouse move, so DeltaX and DeltaY
        /// during a drag hold the step since the previous move.
        /// </summary>
        private Point startPosition;
        /// <summary>
        /// For control drags this is the grab point inside the control, in its client coordinates;
        /// for handle resizes it is the last screen position of the cursor.
        /// </summary>
        private int _mouseX;
        private int _mouseY;
        /// <summary>
        /// Offsets shared by the keyboard, drag and resize paths; ChangeSelectionBounds applies all
        /// four to every selected control.
        /// </summary>
        private int _deltaX;
        private int _deltaY;
        private int _deltaW;
        private int _deltaH;
        /// <summary>
        /// Parent containers whose mouse events are already hooked for rubber-band selection; the
        /// list is created on the first AddControl.
        /// </summary>
        private List<Control> _parents;
        private Form _parentForm;
        private Control _currentControl;
        /// <summary>
        /// Every control with EnableMove on, mapped to its settings: resizing options, move
        /// permission, saved cursor and handle labels.
        /// </summary>
        private Dictionary<Control, ControlProperties> _controls =
            new Dictionary<Control, ControlProperties>();
        /// <summary>
        /// Controls in the order they were selected; the first one becomes CurrentControl, and when
        /// the current one is deselected the last one takes over.
        /// </summary>
        private List<Control> _selectedControls = new List<Control>();
        private ResizingOptions _resizingOptions = ResizingOptions.ResizeAll;

        /// <summary>
        /// Cursor for each handle index, going clockwise from the top-left: 0 top-left, 1 top, 2
        /// top-right, 3 right, 4 bottom-right, 5 bottom, 6 bottom-left, 7 left.
        /// </summary>
        private Cursor[] arrArrow = { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.SizeNWSE, Cursors.SizeNS,
                                      Cursors.SizeNESW, Cursors.SizeWE };


        #endregion

        public DragHelper()
        {
            // Builds the alignment context menu, whose handlers align or size the selection
            // relative to CurrentControl.
            InitializeComponent();
        }


        #region IExtenderProvider members

        public bool CanExtend(object extendee)
        {
            // Accepts every extendee; the ProvideProperty attribute limits EnableMove to controls.
            return true;
        }

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DisplayName("EnableMove")]
        public bool GetEnableMove(Control control)
        {
            // There is no separate flag: a control counts as enabled exactly while it is
            // registered in _controls.
            return _controls.ContainsKey(control);
        }

        public void SetEnableMove(Control control, bool value)
        {
            // Add and remove both ignore repeated calls, so setting the same value twice changes
            // nothing.
            if (value == false)
            {
                RemoveControl(control);
            }
            else
            {
                AddControl(control);
            }
        }

        #endregion
        /// <summary>
        /// Obtine sau seteaza optiunile de resizing in cazul grupului in intregime
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(ResizingOptions), "ResizeAll")]
        public ResizingOptions ResizingOptions
        {
            get
            {
                return _resizingOptions;
            }
            set
            {
                // Only controls registered later through AddControl(Control) that do not implement
                // IDragHelper pick up this value; entries already in _controls keep their own
                // options.
                _resizingOptions = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<Control, ControlProperties> Controls
        {
            get
            {
                // Returns the live dictionary; adding entries directly skips the event hookup done
                // by AddControl.
                return _controls;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public List<Control> SelectedControls
        {
            get
            {
                // Returns a copy, so callers can loop over it while calling
                // RemoveControlFromSelection, which changes the underlying list.
                Control[] arr = new Control[_selectedControls.Count];
                _selectedControls.CopyTo(arr);
                return arr.ToList();
            }
        }
        /// <summary>
        /// Controlul care detine focusul in ciuda faptului ca poate sa fie sau nu selectat
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Control CurrentControl
        {
            get
            {
                return _currentControl;
            }
            set
            {
                // Both the old and the new control are repainted so that only the current
                // control's handles are white; SetLabelsLayout ignores null, so either side may be
                // null.
                Control oldControl = _currentControl;
                _currentControl = value;
                SetLabelsLayout(oldControl);
                SetLabelsLayout(_currentControl);
            }
        }
        /// <summary>
        /// Modificarea in plus/minsu a pozitiei orizontale
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int DeltaX
        {
            // The meaning depends on the last operation: ±1 or ±5 for a keyboard nudge, 0 for a
            // Shift resize, and the per-step offset during a mouse drag or handle resize.
            get
            {
                return _deltaX;
            }
        }
        /// <summary>
        /// Modificarea in plus/minsu a pozitiei verticale
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int DeltaY
        {
            get
            {
                return _deltaY;
            }
        }
        /// <summary>
        /// Adauga controlul in dictionarul de controale
        /// </summary>
        /// <param name="ctrl"></param>
        public void AddControl(Control ctrl)
        {
            // A control implementing IDragHelper supplies its own resizing options; any other
            // control takes the helper's current ResizingOptions.
            if (ctrl is IDragHelper)
            {
                AddControl(ctrl, new ControlProperties((ctrl as IDragHelper).ResizingOptions, true));
            }
            else
            {
                AddControl(ctrl, new ControlProperties(this.ResizingOptions, true));
            }
        }
        /// <summary>
        /// Adauga controlul in dictionarul de controale. 
        /// Proprietatile sunt setate explicit.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="cp"></param>
        public void AddControl(Control ctrl, ControlProperties cp)
        {
            // A duplicate registration returns here, so event handlers are never attached twice.
            if (_controls.ContainsKey(ctrl))
            {
                return;
            }

            ctrl.Click += new EventHandler(control_Click);
            ctrl.DoubleClick += new EventHandler(ctrl_DoubleClick);
            ctrl.PreviewKeyDown += new PreviewKeyDownEventHandler(control_PreviewKeyDown);
            _controls.Add(ctrl, cp);
            // Gives the control a reference to this helper; RemoveControl sets it back to null.
            if (ctrl is IDragHelper)
            {
                (ctrl as IDragHelper).DragHelper = this;
            }
            if (_parents == null)
            {
                _parents = new List<Control>();
            }
            // Each parent is hooked only once, however many of its children are registered. The
            // control must already have a parent when it is added, because that parent's events
            // are hooked here.
            if (!_parents.Contains(ctrl.Parent))
            {
                _parents.Add(ctrl.Parent);
                ctrl.Parent.MouseDown += new MouseEventHandler(_parent_MouseDown);
                ctrl.Parent.MouseMove += new MouseEventHandler(_parent_MouseMove);
                ctrl.Parent.MouseUp += new MouseEventHandler(_parent_MouseUp);
            }
        }
        /// <summary>
        /// Adauga o colectie de controale si seteaza proprietatile EnableMove
        /// </summary>
        /// <param name="controlCollection"></param>
        public void AddControls(Control.ControlCollection controlCollection)
        {
            // Only direct children are registered, not nested ones; each goes through
            // AddControl(Control), so already registered children are skipped.
            foreach (Control ctrl in controlCollection)
            {
                AddControl(ctrl);
            }
        }
        /// <summary>
        /// Sterge controlul din dictionar si seteaza proprietatile dragging.
        /// </summary>
        /// <param name="ctrl"></param>
        public void RemoveControl(Control ctrl)
        {
            if (!_controls.ContainsKey(ctrl))
            {
                return;
            }
            // Deselecting must come before removal from _controls, because
            // RemoveControlFromSelection reads _controls[ctrl] to restore the cursor and drop the
            // handles, and would throw KeyNotFoundException once the entry is gone.
            RemoveControlFromSelection(ctrl);
            _controls.Remove(ctrl);
            if (ctrl is IDragHelper)
            {
                (ctrl as IDragHelper).DragHelper = null;
            }

            // Also detaches the mouse handlers added on selection; removing a delegate that was
            // never attached does nothing.
            ctrl.PreviewKeyDown -= new PreviewKeyDownEventHandler(control_PreviewKeyDown);
            ctrl.Click -= new EventHandler(control_Click);
            ctrl.DoubleClick -= new EventHandler(ctrl_DoubleClick);
            ctrl.MouseDown -= new MouseEventHandler(control_MouseDown);
            ctrl.MouseMove -= new MouseEventHandler(control_MouseMove);
            ctrl.MouseUp -= new MouseEventHandler(control_MouseUp);
        }
        
        /// <summary>
        ///  Procesarea tastelor. 
        /// </summary>
        private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Starting from zero means any non-arrow key leaves all deltas at 0 and skips the
            // block below.
            _deltaX = 0; _deltaY = 0; _deltaW = 0; _deltaH = 0;
            switch (e.KeyCode)
            {
                // Each arrow sets both a move delta and the matching size delta, so the same
                // values serve a move or, with Shift, a resize. Setting IsInputKey keeps the arrow
                // from moving focus to another control.
                case Keys.Up:
                    {
                        _deltaY = -1;
                        _deltaH = -1;
                        e.IsInputKey = true;
                    }
                    break;
                case Keys.Down:
                    {
                        _deltaY = 1;
                        _deltaH = 1;
                        e.IsInputKey = true;
                    }
                    break;
                case Keys.Left:
                    _deltaX = -1;
                    _deltaW = -1;
                    e.IsInputKey = true;
                    break;
                case Keys.Right:
                    _deltaX = 1;
                    _deltaW = 1;
                    e.IsInputKey = true;
                    break;
            }
            if (_deltaX != 0 || _deltaY != 0)
            {
                // Ctrl multiplies the step by 5; for example, Ctrl+Right moves the selection 5
                // pixels right.
                if (ControlPressed)
                {
                    _deltaX *= 5;
                    _deltaY *= 5;
                    _deltaH *= 5;
                    _deltaW *= 5;
                }
                // Shift clears the position deltas, so only the right or bottom edge moves. For
                // example, Shift+Down adds 1 to the height and keeps the top, and Ctrl+Shift+Left
                // takes 5 off the width, subject to MIN_SIZE and each control's ResizingOptions.
                if (ShiftPressed)
                {
                    _deltaX = 0; _deltaY = 0;
                    ChangeSelectionBounds();
                    foreach (Control ctrl in _selectedControls)
                    {
                        ShowSelectionLabels(ctrl);
                    }
                    OnDragEnded(this, new DragHelperEventArgs(DragMethod.Keyboard, DragOperation.Resize));
                }
                else
                {
                    // A plain arrow moves every selected control by the same offset and then moves
                    // its handles along with it.
                    foreach (Control ctrl in _selectedControls)
                    {
                        ctrl.Location = new Point(ctrl.Location.X + _deltaX, ctrl.Location.Y + _deltaY);
                        ShowSelectionLabels(ctrl);
                    }
                    OnDragEnded(this, new DragHelperEventArgs(DragMethod.Keyboard, DragOperation.Move));
                }
            }
        }
        /// <summary>
        /// Seteaza proprietatile de dragging pentru controlul curent.
        /// </summary>
        public void AddControlToSelection(Control ctrl)
        {
            // Selecting an already selected control returns here, so the mouse handlers are not
            // attached twice.
            if (_selectedControls.Contains(ctrl))
            {
                return;
            }
            // Drag handlers live only on selected controls, so an unselected control reacts only
            // to Click, DoubleClick and keys.
            ctrl.MouseDown += new MouseEventHandler(control_MouseDown);
            ctrl.MouseMove += new MouseEventHandler(control_MouseMove);
            ctrl.MouseUp += new MouseEventHandler(control_MouseUp);
            // BringToFront changes z-order, which for docked controls also changes the docking
            // layout, so only undocked controls are raised above their siblings.
            if(ctrl.Dock == DockStyle.None)
            {
                ctrl.BringToFront();
            }
            _selectedControls.Add(ctrl);
            // Only the first selection sets CurrentControl; later additions keep the existing
            // reference control.
            if (_selectedControls.Count == 1)
            {
                CurrentControl = ctrl;
            }

            AddSelectionLabels(ctrl);
            ShowSelectionLabels(ctrl);
            // The original cursor is saved for RemoveControlFromSelection to restore; the move
            // cursor is shown only when moving is allowed.
            _controls[ctrl].Cursor = ctrl.Cursor;
            if (_controls[ctrl].AllowMove)
            {
                ctrl.Cursor = Cursors.SizeAll;
            }

            OnAddControlToSelection(ctrl);
        }
        /// <summary>
        /// Anuleaza proprietatile de dragging pentru controlul curent.
        /// </summary>
        public void RemoveControlFromSelection(Control ctrl)
        {
            // The control must be registered, since _controls[ctrl] throws otherwise. It need not
            // be selected: List.Remove then returns false and nothing else changes in the list.
            ctrl.Cursor = _controls[ctrl].Cursor;
            ctrl.MouseDown -= new MouseEventHandler(control_MouseDown);
            ctrl.MouseMove -= new MouseEventHandler(control_MouseMove);
            ctrl.MouseUp -= new MouseEventHandler(control_MouseUp);
            _selectedControls.Remove(ctrl);
            RemoveSelectionLabels(ctrl);
            // The current control passes to the most recently selected one; for example, with
            // selection [A, B, C] and A current, removing A makes C current.
            if (CurrentControl == ctrl)
            {
                if (_selectedControls.Count > 0)
                {
                    CurrentControl = _selectedControls[_selectedControls.Count - 1];
                }
                else
                {
                    CurrentControl = null;
                }
            }
        }
        /// <summary>
        /// Sterge toate controalele de selectie.
        /// </summary>
        public void ClearSelection()
        {
            // Index 0 is removed each time because every call shrinks the list. Tracing [A, B, C]
            // with A current: removing A makes C current, B is removed, and removing C sets
            // CurrentControl to null.
            while (_selectedControls.Count > 0)
            {
                RemoveControlFromSelection(_selectedControls[0]);
            }
        }

        #region Methods
        /// <summary>
        /// Fire event AddedControlToSelection
        /// </summary>
        protected void OnAddControlToSelection(Control ctrl)
        {
            // Raised with the selected control as sender.
            if (AddedControlToSelection != null)
            {
                AddedControlToSelection(ctrl, new EventArgs());
            }
        }
        /// <summary>
        /// Aici se trimite event ul mai departe si controalele pot prelua aceasta informatie.
        /// Util in special in sincronizarea controalelor subsider in caz ca Dock-ul nu este suficient
        /// </summary>
        protected void OnMouseDragging(object sender, DragHelperEventArgs dArgs)
        {
            if (MouseDragging != null)
            {
                MouseDragging(sender, dArgs);
            }
        }
        /// <summary>
        /// Fire event DragEnded
        /// </summary>
        protected void OnDragEnded(object sender, DragHelperEventArgs dArgs)
        {
            if (DragEnded != null)
            {
                DragEnded(sender, dArgs);
            }
        }
        /// <summary>
        /// Adaugam la controlul selectat controalele de tip label pentru a fi posibila
        /// modificarea dimensiunilor controlului
        /// </summary>
        private void AddSelectionLabels(Control ctrl)
        {
            // Handles are added as siblings in the same parent, so their coordinates match
            // ctrl.Bounds directly.
            Control parent = ctrl.Parent;
            // Handles that already exist are kept; RemoveSelectionLabels clears the list when the
            // control is deselected.
            if (_controls[ctrl].Labels.Count > 0)
            {
                return;
            }

            // Eight handles are created, and TabIndex stores each one's position 0 to 7.
            // SetLabelsLayout and lbl_MouseMove read that index, and ShowSelectionLabels relies on
            // the list order matching it.
            for (int i = 0; i < 8; i++)
            {
                Label lbl = new Label();
                _controls[ctrl].Labels.Add(lbl);
                parent.Controls.Add(lbl);
                lbl.BorderStyle = BorderStyle.FixedSingle;
                lbl.AutoSize = false;
                lbl.TabIndex = i;
                lbl.FlatStyle = FlatStyle.Flat;
                lbl.Text = "";
                // Keeps the handle above the control it surrounds and above the other siblings.
                lbl.BringToFront();
                lbl.MouseDown += new MouseEventHandler(lbl_MouseDown);
                lbl.MouseMove += new MouseEventHandler(lbl_MouseMove);
                lbl.MouseUp += new MouseEventHandler(lbl_MouseUp);
            }

            // Colors and cursors are set here; ShowSelectionLabels places the handles afterwards.
            SetLabelsLayout(ctrl);
        }
        /// <summary>
        /// A handle whose direction is not allowed turns red with an arrow cursor. ResizeWidth
        /// disables the top and bottom middle handles (1 and 5), and ResizeHeight disables the left
        /// and right middle handles (3 and 7). Allowed handles are white on the current control and
        /// silver on the others.
        /// </summary>
        internal void SetLabelsLayout(Control ctrl)
        {
            if (ctrl == null)
            {
                return;
            }
            Color LabelBackColor = Color.Silver;
            if (CurrentControl == ctrl) LabelBackColor = Color.White;

            foreach (Label lbl in _controls[ctrl].Labels)
            {
                switch (_controls[ctrl].ResizingOptions)
                {
                    case ResizingOptions.None:
                        lbl.BackColor = Color.Red;
                        lbl.Cursor = Cursors.Arrow;
                        break;
                    case ResizingOptions.ResizeWidth:
                        if (lbl.TabIndex == 1 || lbl.TabIndex == 5)
                        {
                            lbl.BackColor = Color.Red;
                            lbl.Cursor = Cursors.Arrow;
                        }
                        else
                        {
                            lbl.BackColor = LabelBackColor;
                            lbl.Cursor = arrArrow[lbl.TabIndex];
                        }
                        break;
                    case ResizingOptions.ResizeHeight:
                        if (lbl.TabIndex == 3 || lbl.TabIndex == 7)
                        {
                            lbl.BackColor = Color.Red;
                            lbl.Cursor = Cursors.Arrow;
                        }
                        else
                        {
                            lbl.BackColor = LabelBackColor;
                            lbl.Cursor = arrArrow[lbl.TabIndex];
                        }
                        break;
                    // This branch covers ResizeAll, where all eight handles are active.
                    default:
                        lbl.BackColor = LabelBackColor;
                        lbl.Cursor = arrArrow[lbl.TabIndex];
                        break;
                }
            }
        }

        private void RemoveSelectionLabels(Control ctrl)
        {
            Control parent = ctrl.Parent;
            // A control with no parent has its handle list left unchanged.
            if (parent == null) return;
            while (_controls[ctrl].Labels.Count > 0)
            {
                parent.Controls.Remove(_controls[ctrl].Labels[0]);
                _controls[ctrl].Labels.Remove(_controls[ctrl].Labels[0]);
            }
        }
        /// <summary>
        /// Handles are hidden during a drag or resize and shown again at their new positions on
        /// mouse-up.
        /// </summary>
        private void HideSelectionLabels(Control ctrl)
        {
            foreach (Label lbl in _controls[ctrl].Labels)
            {
                lbl.Visible = false;
            }
        }
        /// <summary>
        /// Each 8-pixel box is centered on an edge or corner of the bounds. For example, bounds
        /// (100, 50, 40, 20) give left x 96, middle x 116 and right x 136, and top y 46, middle y
        /// 56 and bottom y 66. So the left box spans 96 to 104 around the edge at 100, and the
        /// middle box is centered on 120.
        /// </summary>
        internal void ShowSelectionLabels(Control ctrl)
        {
            Rectangle bounds = ctrl.Bounds;
            int labelLeft = bounds.Left - BOX_SIZE;
            int labelTop = bounds.Top - BOX_SIZE;
            int labelWidth = bounds.Width + (BOX_SIZE);
            int labelHeight = bounds.Height + (BOX_SIZE);
            int borderThickness = 4;

            int[] left = {
                labelLeft + borderThickness,
                labelLeft +labelWidth/2,
                labelLeft + labelWidth - borderThickness,
                labelLeft + labelWidth - borderThickness,
                labelLeft + labelWidth - borderThickness,
                labelLeft + labelWidth / 2,
                labelLeft + borderThickness,
                labelLeft + borderThickness};
            int[] top = {
                labelTop + borderThickness,
                labelTop + borderThickness,
                labelTop + borderThickness,
                labelTop + labelHeight/2,
                labelTop + labelHeight - borderThickness,
                labelTop + labelHeight-borderThickness,
                labelTop + labelHeight - borderThickness,
                labelTop+labelHeight/2};
            // cnt follows the list order, which matches the TabIndex assigned at creation.
            int cnt = 0;

            foreach (Label lbl in _controls[ctrl].Labels)
            {
                lbl.SetBounds(left[cnt], top[cnt], BOX_SIZE, BOX_SIZE);
                lbl.Visible = true;
                cnt += 1;
            }
        }
        /// <summary>
        /// Selectarea unui control la Left Click. 
        /// Daca este ctrl apasat atunci adaugam controlul la cele selectate.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            // A Ctrl-click on a selected control deselects it, and a plain click makes it current.
            // On an unselected control, a plain click replaces the selection and a Ctrl-click adds
            // to it. startPosition is set only when the control is added.
            Control ctrl = sender as Control;

            if (_selectedControls.Contains(ctrl))
            {
                if (ControlPressed)
                {
                    // MouseDown on this selected control set _dragging, and the deselection below
                    // detaches its MouseUp handler, so the flag is cleared here.
                    _dragging = false;
                    RemoveControlFromSelection(ctrl);
                    return;
                }
                else
                {
                    CurrentControl = ctrl;
                    return;
                }
            }
            else
            {
                if (!ControlPressed)
                {
                    ClearSelection();
                }
                AddControlToSelection(ctrl);
            }
            startPosition = ctrl.Location;
        }
        private void ctrl_DoubleClick(object sender, EventArgs e)
        {
            // A double-click makes this control the only selected one, whether or not Ctrl is
            // held.
            Control ctrl = sender as Control;
            ClearSelection();
            AddControlToSelection(ctrl);
            startPosition = ctrl.Location;
        }
        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; the grab point is recorded in the control's
            // client coordinates.
            if (e.Button == MouseButtons.Left)
            {
                if (!_dragging)
                {
                    _dragging = true;
                    _dragged = false;
                    _mouseX = e.X;
                    _mouseY = e.Y;
                    startPosition = (sender as Control).Location;
                    // With Ctrl held the click may only toggle selection, so the handles stay
                    // visible.
                    if (!ControlPressed)
                    {
                        foreach (Control ctrl in _selectedControls)
                        {
                            HideSelectionLabels(ctrl);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Every selected control that allows moving is shifted, provided the grabbed control
        /// allows it too. Because the grabbed control follows the cursor, e.X - _mouseX is only the
        /// step since the last event. For example, grabbed at (10, 5) and seen next at (13, 5), all
        /// controls move 3 pixels right and the cursor is back at (10, 5) relative to the control.
        /// </summary>
        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                Control ctrlMain = (Control)sender;
                Point p = ctrlMain.Location;
                foreach (Control ctrl in _selectedControls)
                {
                    if (_controls[ctrlMain].AllowMove && _controls[ctrl].AllowMove)
                    {
                        p = new Point(ctrl.Location.X + (e.X - _mouseX), ctrl.Location.Y + (e.Y - _mouseY));
                        ctrl.Location = p;
                    }
                }
                // If the grabbed control did not move because AllowMove is false, both deltas come
                // out 0.
                _deltaX = ctrlMain.Location.X - startPosition.X;
                _deltaY = ctrlMain.Location.Y - startPosition.Y;
                startPosition = ctrlMain.Location;

                OnMouseDragging(this, new DragHelperEventArgs(DragMethod.Mouse, DragOperation.Move));
            }
        }
        private void control_MouseUp(object sender, MouseEventArgs e)
        {
            // A left mouse-up ends the drag, shows the handles again at their new positions and
            // raises DragEnded.
            if (e.Button == MouseButtons.Left)
            {
                if (_dragging)
                {
                    _dragging = false;
                    _dragged = true;
                    foreach (Control ctrl in _selectedControls)
                    {
                        ShowSelectionLabels(ctrl);
                    }
                    if (_dragged)
                    {
                        _deltaX = (sender as Control).Location.X - startPosition.X;
                        _deltaY = (sender as Control).Location.Y - startPosition.Y;
                        OnDragEnded(this, new DragHelperEventArgs(DragMethod.Mouse, DragOperation.Move));
                    }
                    _dragged = false;
                }
            }
            // A right-click makes the clicked control the reference for the alignment menu, then
            // opens the menu at the cursor; PointToClient converts the screen position into the
            // control's coordinates that Show expects.
            if (e.Button == MouseButtons.Right)
            {
                CurrentControl = sender as Control;
                contextMenuStrip1.Show(sender as Control, (sender as Control).PointToClient(Control.MousePosition));
            }
        }

        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            // Screen coordinates are recorded here, while the control drag uses client ones, so
            // resize steps are measured in screen pixels.
            if (e.Button == MouseButtons.Left)
            {
                if (!_dragging)
                {
                    _dragging = true;
                    _mouseX = Control.MousePosition.X;
                    _mouseY = Control.MousePosition.Y;
                    Rectangle bounds = this.CurrentControl.Bounds;
                    startl = bounds.Left;
                    startt = bounds.Top;
                    startw = bounds.Width;
                    starth = bounds.Height;
                    foreach (Control ctrl in _selectedControls)
                    {
                        HideSelectionLabels(ctrl);
                    }
                }
            }
        }

        int startl, startt, startw, starth;
        /// <summary>
        /// Each handle turns the mouse step into deltas. On left or top handles, position and size
        /// change by opposite amounts, so the far edge stays put. For example, handle 0 moved by
        /// (-3, -2) gives X -3, W +3, Y -2 and H +2, and the control grows up-left while its right
        /// and bottom edges stay fixed. Handle 4 changes only W and H.
        /// </summary>
        private void lbl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                Label lbl = (sender as Label);
                _deltaX = 0; _deltaY = 0; _deltaH = 0; _deltaW = 0;
                switch (lbl.TabIndex)
                {
                    case 0:
                        _deltaX = Control.MousePosition.X - _mouseX;
                        _deltaW = _mouseX - Control.MousePosition.X;
                        _deltaY = Control.MousePosition.Y - _mouseY;
                        _deltaH = _mouseY - Control.MousePosition.Y;
                        break;
                    case 1:
                        _deltaX = 0; _deltaW = 0;
                        _deltaY = Control.MousePosition.Y - _mouseY;
                        _deltaH = _mouseY - Control.MousePosition.Y;
                        break;
                    case 2:
                        _deltaX = 0;
                        _deltaW = Control.MousePosition.X - _mouseX;
                        _deltaY = Control.MousePosition.Y - _mouseY;
                        _deltaH = _mouseY - Control.MousePosition.Y;
                        break;
                    case 3:
                        _deltaX = 0;
                        _deltaY = 0;
                        _deltaW = Control.MousePosition.X - _mouseX;
                        _deltaH = 0;
                        break;
                    case 4:
                        _deltaX = 0;
                        _deltaH = Control.MousePosition.Y - _mouseY;
                        _deltaY = 0;
                        _deltaW = Control.MousePosition.X - _mouseX;
                        break;
                    case 5:
                        _deltaX = 0;
                        _deltaH = Control.MousePosition.Y - _mouseY;
                        _deltaY = 0;
                        _deltaW = 0;
                        break;
                    case 6:
                        _deltaX = Control.MousePosition.X - _mouseX;
                        _deltaW = _mouseX - Control.MousePosition.X;
                        _deltaY = 0;
                        _deltaH = Control.MousePosition.Y - _mouseY;
                        break;
                    case 7:
                        _deltaX = Control.MousePosition.X - _mouseX;
                        _deltaH = 0;
                        _deltaY = 0;
                        _deltaW = _mouseX - Control.MousePosition.X;
                        break;
                }
                // The same deltas resize every selected control according to that control's own
                // ResizingOptions.
                ChangeSelectionBounds();
                // The stored position advances so the next move yields only the new step.
                _mouseX = Control.MousePosition.X;
                _mouseY = Control.MousePosition.Y;
                OnMouseDragging(this, new DragHelperEventArgs(DragMethod.Mouse, DragOperation.Resize));
            }
        }
        private void lbl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_dragging)
                {
                    _dragging = false;
                    _dragged = true;
                    // Shows the handles again around the resized controls before DragEnded is
                    // raised with the Resize operation.
                    foreach (Control ctrl in _selectedControls)
                    {
                        ShowSelectionLabels(ctrl);
                    }
                    if (_dragged)
                    {
                        OnDragEnded(this, new DragHelperEventArgs(DragMethod.Mouse, DragOperation.Resize));
                    }
                    _dragged = false;
                }
            }
        }
        /// <summary>
        /// None leaves the control unchanged, ResizeWidth ignores the vertical deltas and
        /// ResizeHeight ignores the horizontal ones. Sizes never go below MIN_SIZE; for example,
        /// width 30 with _deltaW -20 becomes 16.
        /// </summary>
        private void ChangeSelectionBounds()
        {
            foreach (Control ctrl in _selectedControls)
            {
                switch (_controls[ctrl].ResizingOptions)
                {
                    case ResizingOptions.None:
                        break;
                    case ResizingOptions.ResizeAll:
                        ctrl.SetBounds(
                            ctrl.Left + _deltaX,
                            ctrl.Top + _deltaY,
                            Math.Max(ctrl.Width + _deltaW, MIN_SIZE),
                            Math.Max(ctrl.Height + _deltaH, MIN_SIZE));
                        break;
                    case ResizingOptions.ResizeWidth:
                        ctrl.SetBounds(
                            ctrl.Left + _deltaX,
                            ctrl.Top,
                            Math.Max(ctrl.Width + _deltaW, MIN_SIZE),
                            ctrl.Height);
                        break;
                    case ResizingOptions.ResizeHeight:
                        ctrl.SetBounds(
                            ctrl.Left,
                            ctrl.Top + _deltaY,
                            ctrl.Width,
                            Math.Max(ctrl.Height + _deltaH, MIN_SIZE));
                        break;
                }
            }
        }

        #endregion


        private void _parent_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a rubber-band selection on a parent; the origin is in the parent's client
            // coordinates, and ptLast = -1 marks that no frame has been drawn yet.
            bHaveMouse = true;
            ptOriginal.X = e.X;
            ptOriginal.Y = e.Y;
            ptLast.X = -1;
            ptLast.Y = -1;
        }
        private void _parent_MouseMove(object sender, MouseEventArgs e)
        {
            ptCurrent = new Point(e.X, e.Y);

            if (bHaveMouse)
            {
                // A reversible frame drawn twice cancels itself, so the previous frame is redrawn
                // to erase it before the new one is drawn.
                if (ptLast.X != -1)
                {
                    DrawReversibleRectangle(sender, ptOriginal, ptLast);
                }
                ptLast = ptCurrent;
                DrawReversibleRectangle(sender, ptOriginal, ptCurrent);
            }
        }
        private void _parent_MouseUp(object sender, MouseEventArgs e)
        {
            bHaveMouse = false;
            // Selection runs only if a frame was drawn, that is, if the mouse moved. That last
            // frame is erased first; rc still holds its screen rectangle for the selection test.
            if (ptLast.X != -1)
            {
                DrawReversibleRectangle(sender, ptOriginal, ptLast);

                SelectControlsInSelectionRectangle();
            }
            ptLast.X = -1;
            ptLast.Y = -1;
            ptOriginal.X = -1;
            ptOriginal.Y = -1;
        }


        private Point ptOriginal;
        private Point ptCurrent;
        private Point ptLast;
        bool bHaveMouse;
        Rectangle rc;

        /// <summary>
        /// Turns two client points into a screen rectangle whatever the drag direction, because
        /// DrawReversibleFrame works in screen coordinates. For example, p1 (200, 150) and p2 (120,
        /// 180) give X 120, Y 150, W 80 and H 30. The result is kept in rc.
        /// </summary>
        void DrawReversibleRectangle(object sender, Point p1, Point p2)
        {
            Control ctrl = sender as Control;

            p1 = ctrl.PointToScreen(p1);
            p2 = ctrl.PointToScreen(p2);

            if (p1.X < p2.X)
            {
                rc.X = p1.X;
                rc.Width = p2.X - p1.X;
            }
            else
            {
                rc.X = p2.X;
                rc.Width = p1.X - p2.X;
            }

            if (p1.Y < p2.Y)
            {
                rc.Y = p1.Y;
                rc.Height = p2.Y - p1.Y;
            }
            else
            {
                rc.Y = p2.Y;
                rc.Height = p1.Y - p2.Y;
            }

            ControlPaint.DrawReversibleFrame(rc, Color.Black, FrameStyle.Dashed);
        }


        /// <summary>
        /// Cauta pe celelte controale de pe parinte si adauga/sterge in fct. 
        /// de apasarea tastei Ctrl
        /// </summary>
        private void SelectControlsInSelectionRectangle()
        {
            // Without Ctrl the selection is replaced by the controls touched by rc. With Ctrl
            // held, touched controls are removed from the selection instead of added.
            if(!ControlPressed)
            {
                ClearSelection();
            }
            // Every registered control is tested, whatever its parent, by comparing its bounds in
            // screen coordinates with the rectangle rc.
            foreach (Control ctrl in _controls.Keys)
            {
                if (ctrl.Parent != null)
                {
                    if(ctrl.CanSelect)
                    {
                        if (ctrl.Parent.RectangleToScreen(ctrl.Bounds).IntersectsWith(rc))
                        {
                            if (ControlPressed)
                            {
                                RemoveControlFromSelection(ctrl);
                            }
                            else
                            {
                                AddControlToSelection(ctrl);
                            }
                        }
                    }
                }
            }
        }


        bool ControlPressed
        {
            get
            {
                // Reads the modifier state at the moment of the call, not when the event was
                // raised.
                return (Control.ModifierKeys & Keys.Control) == Keys.Control;
            }
        }
        bool ShiftPressed
        {
            get
            {
                return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
            }
        }

        /// <summary>
        /// Smallest width and height in pixels that ChangeSelectionBounds allows when resizing.
        /// </summary>
        public const int MIN_SIZE = 16;
    }
}
