namespace BlitzenPreview.UI {
	partial class SetupForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelTools = new System.Windows.Forms.Label();
			this.listBoxTools = new System.Windows.Forms.ListBox();
			this.buttonNoTool = new System.Windows.Forms.Button();
			this.labelProperties = new System.Windows.Forms.Label();
			this.flowLayoutPanelProperties = new System.Windows.Forms.FlowLayoutPanel();
			this.pictureBoxCanvas = new System.Windows.Forms.PictureBox();
			this.labelChannels = new System.Windows.Forms.Label();
			this.textBoxFilter = new System.Windows.Forms.TextBox();
			this.comboBoxChannelOrder = new System.Windows.Forms.ComboBox();
			this.checkBoxGroupByColor = new System.Windows.Forms.CheckBox();
			this.listBoxChannels = new System.Windows.Forms.ListBox();
			this.buttonAssign = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonBackground = new System.Windows.Forms.Button();
			this.labelBrightness = new System.Windows.Forms.Label();
			this.numericUpDownBrightness = new System.Windows.Forms.NumericUpDown();
			this.labelBulbSize = new System.Windows.Forms.Label();
			this.numericUpDownBulbSize = new System.Windows.Forms.NumericUpDown();
			this.buttonDimmingCurve = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBulbSize)).BeginInit();
			this.SuspendLayout();
			// 
			// labelTools
			// 
			this.labelTools.AutoSize = true;
			this.labelTools.Location = new System.Drawing.Point(12, 9);
			this.labelTools.Name = "labelTools";
			this.labelTools.Size = new System.Drawing.Size(33, 13);
			this.labelTools.TabIndex = 0;
			this.labelTools.Text = "Tools";
			// 
			// listBoxTools
			// 
			this.listBoxTools.DisplayMember = "DisplayName";
			this.listBoxTools.Location = new System.Drawing.Point(12, 28);
			this.listBoxTools.Name = "listBoxTools";
			this.listBoxTools.Size = new System.Drawing.Size(150, 147);
			this.listBoxTools.TabIndex = 1;
			this.listBoxTools.SelectedIndexChanged += new System.EventHandler(this.listBoxTools_SelectedIndexChanged);
			// 
			// buttonNoTool
			// 
			this.buttonNoTool.Location = new System.Drawing.Point(12, 181);
			this.buttonNoTool.Name = "buttonNoTool";
			this.buttonNoTool.Size = new System.Drawing.Size(150, 23);
			this.buttonNoTool.TabIndex = 2;
			this.buttonNoTool.Text = "Select and move";
			this.buttonNoTool.UseVisualStyleBackColor = true;
			this.buttonNoTool.Click += new System.EventHandler(this.buttonNoTool_Click);
			// 
			// labelProperties
			// 
			this.labelProperties.AutoSize = true;
			this.labelProperties.Location = new System.Drawing.Point(12, 215);
			this.labelProperties.Name = "labelProperties";
			this.labelProperties.Size = new System.Drawing.Size(54, 13);
			this.labelProperties.TabIndex = 3;
			this.labelProperties.Text = "Properties";
			// 
			// flowLayoutPanelProperties
			// 
			this.flowLayoutPanelProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.flowLayoutPanelProperties.AutoScroll = true;
			this.flowLayoutPanelProperties.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanelProperties.Location = new System.Drawing.Point(12, 234);
			this.flowLayoutPanelProperties.Name = "flowLayoutPanelProperties";
			this.flowLayoutPanelProperties.Size = new System.Drawing.Size(160, 314);
			this.flowLayoutPanelProperties.TabIndex = 4;
			this.flowLayoutPanelProperties.WrapContents = false;
			// 
			// pictureBoxCanvas
			// 
			this.pictureBoxCanvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxCanvas.BackColor = System.Drawing.Color.Black;
			this.pictureBoxCanvas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBoxCanvas.Location = new System.Drawing.Point(180, 12);
			this.pictureBoxCanvas.Name = "pictureBoxCanvas";
			this.pictureBoxCanvas.Size = new System.Drawing.Size(640, 480);
			this.pictureBoxCanvas.TabIndex = 5;
			this.pictureBoxCanvas.TabStop = false;
			this.pictureBoxCanvas.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxCanvas_Paint);
			this.pictureBoxCanvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCanvas_MouseDown);
			this.pictureBoxCanvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCanvas_MouseMove);
			this.pictureBoxCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCanvas_MouseUp);
			// 
			// labelChannels
			// 
			this.labelChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelChannels.AutoSize = true;
			this.labelChannels.Location = new System.Drawing.Point(830, 9);
			this.labelChannels.Name = "labelChannels";
			this.labelChannels.Size = new System.Drawing.Size(51, 13);
			this.labelChannels.TabIndex = 6;
			this.labelChannels.Text = "Channels";
			// 
			// textBoxFilter
			// 
			this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFilter.Location = new System.Drawing.Point(830, 28);
			this.textBoxFilter.Name = "textBoxFilter";
			this.textBoxFilter.Size = new System.Drawing.Size(200, 20);
			this.textBoxFilter.TabIndex = 7;
			this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
			// 
			// comboBoxChannelOrder
			// 
			this.comboBoxChannelOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxChannelOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannelOrder.Items.AddRange(new object[] {
			"Profile order",
			"Name A-Z",
			"Name Z-A"});
			this.comboBoxChannelOrder.Location = new System.Drawing.Point(830, 54);
			this.comboBoxChannelOrder.Name = "comboBoxChannelOrder";
			this.comboBoxChannelOrder.Size = new System.Drawing.Size(96, 21);
			this.comboBoxChannelOrder.TabIndex = 20;
			this.comboBoxChannelOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxChannelOrder_SelectedIndexChanged);
			// 
			// checkBoxGroupByColor
			// 
			this.checkBoxGroupByColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxGroupByColor.AutoSize = true;
			this.checkBoxGroupByColor.Location = new System.Drawing.Point(932, 56);
			this.checkBoxGroupByColor.Name = "checkBoxGroupByColor";
			this.checkBoxGroupByColor.Size = new System.Drawing.Size(98, 17);
			this.checkBoxGroupByColor.TabIndex = 21;
			this.checkBoxGroupByColor.Text = "Group by colour";
			this.checkBoxGroupByColor.UseVisualStyleBackColor = true;
			this.checkBoxGroupByColor.CheckedChanged += new System.EventHandler(this.checkBoxGroupByColor_CheckedChanged);
			// 
			// listBoxChannels
			// 
			this.listBoxChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxChannels.DisplayMember = "Name";
			this.listBoxChannels.Location = new System.Drawing.Point(830, 81);
			this.listBoxChannels.Name = "listBoxChannels";
			this.listBoxChannels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxChannels.Size = new System.Drawing.Size(200, 212);
			this.listBoxChannels.TabIndex = 8;
			// 
			// buttonAssign
			// 
			this.buttonAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAssign.Location = new System.Drawing.Point(830, 298);
			this.buttonAssign.Name = "buttonAssign";
			this.buttonAssign.Size = new System.Drawing.Size(64, 23);
			this.buttonAssign.TabIndex = 9;
			this.buttonAssign.Text = "Assign";
			this.buttonAssign.UseVisualStyleBackColor = true;
			this.buttonAssign.Click += new System.EventHandler(this.buttonAssign_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRemove.Location = new System.Drawing.Point(898, 298);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(64, 23);
			this.buttonRemove.TabIndex = 10;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClear.Location = new System.Drawing.Point(966, 298);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(64, 23);
			this.buttonClear.TabIndex = 11;
			this.buttonClear.Text = "Clear";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonBackground
			// 
			this.buttonBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBackground.Location = new System.Drawing.Point(830, 340);
			this.buttonBackground.Name = "buttonBackground";
			this.buttonBackground.Size = new System.Drawing.Size(200, 23);
			this.buttonBackground.TabIndex = 12;
			this.buttonBackground.Text = "Background image...";
			this.buttonBackground.UseVisualStyleBackColor = true;
			this.buttonBackground.Click += new System.EventHandler(this.buttonBackground_Click);
			// 
			// labelBrightness
			// 
			this.labelBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelBrightness.AutoSize = true;
			this.labelBrightness.Location = new System.Drawing.Point(830, 374);
			this.labelBrightness.Name = "labelBrightness";
			this.labelBrightness.Size = new System.Drawing.Size(56, 13);
			this.labelBrightness.TabIndex = 13;
			this.labelBrightness.Text = "Brightness";
			// 
			// numericUpDownBrightness
			// 
			this.numericUpDownBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownBrightness.Location = new System.Drawing.Point(930, 372);
			this.numericUpDownBrightness.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.numericUpDownBrightness.Name = "numericUpDownBrightness";
			this.numericUpDownBrightness.Size = new System.Drawing.Size(100, 20);
			this.numericUpDownBrightness.TabIndex = 14;
			// 
			// labelBulbSize
			// 
			this.labelBulbSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelBulbSize.AutoSize = true;
			this.labelBulbSize.Location = new System.Drawing.Point(830, 402);
			this.labelBulbSize.Name = "labelBulbSize";
			this.labelBulbSize.Size = new System.Drawing.Size(49, 13);
			this.labelBulbSize.TabIndex = 15;
			this.labelBulbSize.Text = "Bulb size";
			// 
			// numericUpDownBulbSize
			// 
			this.numericUpDownBulbSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownBulbSize.Location = new System.Drawing.Point(930, 400);
			this.numericUpDownBulbSize.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.numericUpDownBulbSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownBulbSize.Name = "numericUpDownBulbSize";
			this.numericUpDownBulbSize.Size = new System.Drawing.Size(100, 20);
			this.numericUpDownBulbSize.TabIndex = 16;
			this.numericUpDownBulbSize.Value = new decimal(new int[] { 4, 0, 0, 0 });
			this.numericUpDownBulbSize.ValueChanged += new System.EventHandler(this.RedrawCanvas);
			// 
			// buttonDimmingCurve
			// 
			this.buttonDimmingCurve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDimmingCurve.Location = new System.Drawing.Point(830, 430);
			this.buttonDimmingCurve.Name = "buttonDimmingCurve";
			this.buttonDimmingCurve.Size = new System.Drawing.Size(200, 23);
			this.buttonDimmingCurve.TabIndex = 17;
			this.buttonDimmingCurve.Text = "Dimming curve...";
			this.buttonDimmingCurve.UseVisualStyleBackColor = true;
			this.buttonDimmingCurve.Click += new System.EventHandler(this.buttonDimmingCurve_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(874, 525);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 18;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(955, 525);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 19;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// SetupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1042, 560);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonDimmingCurve);
			this.Controls.Add(this.numericUpDownBulbSize);
			this.Controls.Add(this.labelBulbSize);
			this.Controls.Add(this.numericUpDownBrightness);
			this.Controls.Add(this.labelBrightness);
			this.Controls.Add(this.buttonBackground);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonAssign);
			this.Controls.Add(this.listBoxChannels);
			this.Controls.Add(this.checkBoxGroupByColor);
			this.Controls.Add(this.comboBoxChannelOrder);
			this.Controls.Add(this.textBoxFilter);
			this.Controls.Add(this.labelChannels);
			this.Controls.Add(this.pictureBoxCanvas);
			this.Controls.Add(this.flowLayoutPanelProperties);
			this.Controls.Add(this.labelProperties);
			this.Controls.Add(this.buttonNoTool);
			this.Controls.Add(this.listBoxTools);
			this.Controls.Add(this.labelTools);
			this.KeyPreview = true;
			this.Name = "SetupForm";
			this.Text = "Blitzen Preview Setup";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SetupForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBulbSize)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelTools;
		private System.Windows.Forms.ListBox listBoxTools;
		private System.Windows.Forms.Button buttonNoTool;
		private System.Windows.Forms.Label labelProperties;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelProperties;
		private System.Windows.Forms.PictureBox pictureBoxCanvas;
		private System.Windows.Forms.Label labelChannels;
		private System.Windows.Forms.TextBox textBoxFilter;
		private System.Windows.Forms.ComboBox comboBoxChannelOrder;
		private System.Windows.Forms.CheckBox checkBoxGroupByColor;
		private System.Windows.Forms.ListBox listBoxChannels;
		private System.Windows.Forms.Button buttonAssign;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonClear;
		private System.Windows.Forms.Button buttonBackground;
		private System.Windows.Forms.Label labelBrightness;
		private System.Windows.Forms.NumericUpDown numericUpDownBrightness;
		private System.Windows.Forms.Label labelBulbSize;
		private System.Windows.Forms.NumericUpDown numericUpDownBulbSize;
		private System.Windows.Forms.Button buttonDimmingCurve;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
	}
}
