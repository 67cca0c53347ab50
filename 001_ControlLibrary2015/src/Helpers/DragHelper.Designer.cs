namespace ControlLibrary2015.Helpers
{
    public partial class DragHelper
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripSeparator1,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(180, 164);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem1.Text = "Aliniaza sus";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem_TopAlign_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem2.Text = "Aliniaza jos";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem_BottomAlign_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem3.Text = "Aliniaza la stanga";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem_LeftAlign_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem4.Text = "Aliniaza la dreapta";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem_RightAlign_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem5.Text = "Aceeasi latime";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem_SameWidth_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem6.Text = "Aceeasi inaltime";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem_SameHeight_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItem7.Text = "Aceeasi dimensiune";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem_SameSize_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            this.contextMenuStrip1.ResumeLayout(false);

        }

        private void toolStripMenuItem_TopAlign_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Top = CurrentControl.Top;
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_BottomAlign_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Location = new System.Drawing.Point(ctrl.Location.X, CurrentControl.Bottom - ctrl.Height);
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_LeftAlign_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Left = CurrentControl.Left;
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_RightAlign_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Location = new System.Drawing.Point(CurrentControl.Right - ctrl.Width, ctrl.Location.Y);
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_SameWidth_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Width = CurrentControl.Width;
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_SameHeight_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Height = CurrentControl.Height;
                ShowSelectionLabels(ctrl);
            }
        }
        private void toolStripMenuItem_SameSize_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in _selectedControls)
            {
                ctrl.Size = CurrentControl.Size;
                ShowSelectionLabels(ctrl);
            }
        }
    }
}
