namespace ApplicationXRay
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.CommandLineLabel = new System.Windows.Forms.Label();
            this.MainWindowProcessLabel = new System.Windows.Forms.Label();
            this.CommandLineText = new System.Windows.Forms.TextBox();
            this.MainWindowProcessText = new System.Windows.Forms.TextBox();
            this.MainWindowClassLabel = new System.Windows.Forms.Label();
            this.MainWindowTitleText = new System.Windows.Forms.TextBox();
            this.MainWindowTitleLabel = new System.Windows.Forms.Label();
            this.MainWindowClassText = new System.Windows.Forms.TextBox();
            this.SelectedWindowAimButton = new System.Windows.Forms.Button();
            this.ControlGroup = new System.Windows.Forms.GroupBox();
            this.ObjectSelectorText = new System.Windows.Forms.TextBox();
            this.ObjectSelectorLabel = new System.Windows.Forms.Label();
            this.SelectFromTreeButton = new System.Windows.Forms.Button();
            this.ObjectTitleText = new System.Windows.Forms.TextBox();
            this.ObjectClassText = new System.Windows.Forms.TextBox();
            this.ObjectTitleLabel = new System.Windows.Forms.Label();
            this.ObjectClassLabel = new System.Windows.Forms.Label();
            this.InPrivateBrowsingCheckbox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ExecuteButton = new System.Windows.Forms.Button();
            this.CopyToClipBoardButton = new System.Windows.Forms.Button();
            this.StartInteractionButton = new System.Windows.Forms.Button();
            this.MatchExactClickPointCheckBox = new System.Windows.Forms.CheckBox();
            this.CopyExToClipboardChkBox = new System.Windows.Forms.CheckBox();
            this.ActionGroup = new System.Windows.Forms.GroupBox();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.CodeText = new System.Windows.Forms.TextBox();
            this.ActionSelector = new System.Windows.Forms.ComboBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.applicationTypeTab = new System.Windows.Forms.TabControl();
            this.win32ApplicationTab = new System.Windows.Forms.TabPage();
            this.StartApplicationButton = new System.Windows.Forms.Button();
            this.WorkingFolderLabel = new System.Windows.Forms.Label();
            this.WorkingFolderText = new System.Windows.Forms.TextBox();
            this.browserTab = new System.Windows.Forms.TabPage();
            this.browserSelector = new System.Windows.Forms.ComboBox();
            this.browserSelectorLabel = new System.Windows.Forms.Label();
            this.startUrlText = new System.Windows.Forms.TextBox();
            this.startUrlLabel = new System.Windows.Forms.Label();
            this.startBrowserButton = new System.Windows.Forms.Button();
            this.WarningLabel = new System.Windows.Forms.Label();
            this.ControlGroup.SuspendLayout();
            this.ActionGroup.SuspendLayout();
            this.applicationTypeTab.SuspendLayout();
            this.win32ApplicationTab.SuspendLayout();
            this.browserTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // CommandLineLabel
            // 
            this.CommandLineLabel.AutoSize = true;
            this.CommandLineLabel.Location = new System.Drawing.Point(14, 13);
            this.CommandLineLabel.Name = "CommandLineLabel";
            this.CommandLineLabel.Size = new System.Drawing.Size(83, 15);
            this.CommandLineLabel.TabIndex = 12;
            this.CommandLineLabel.Text = "Commandline";
            // 
            // MainWindowProcessLabel
            // 
            this.MainWindowProcessLabel.AutoSize = true;
            this.MainWindowProcessLabel.Location = new System.Drawing.Point(14, 139);
            this.MainWindowProcessLabel.Name = "MainWindowProcessLabel";
            this.MainWindowProcessLabel.Size = new System.Drawing.Size(84, 15);
            this.MainWindowProcessLabel.TabIndex = 15;
            this.MainWindowProcessLabel.Text = "Process Name";
            // 
            // CommandLineText
            // 
            this.CommandLineText.BackColor = System.Drawing.SystemColors.Window;
            this.CommandLineText.Location = new System.Drawing.Point(103, 10);
            this.CommandLineText.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CommandLineText.Name = "CommandLineText";
            this.CommandLineText.Size = new System.Drawing.Size(231, 23);
            this.CommandLineText.TabIndex = 11;
            // 
            // MainWindowProcessText
            // 
            this.MainWindowProcessText.BackColor = System.Drawing.SystemColors.Window;
            this.MainWindowProcessText.Location = new System.Drawing.Point(103, 137);
            this.MainWindowProcessText.Name = "MainWindowProcessText";
            this.MainWindowProcessText.Size = new System.Drawing.Size(231, 23);
            this.MainWindowProcessText.TabIndex = 16;
            // 
            // MainWindowClassLabel
            // 
            this.MainWindowClassLabel.AutoSize = true;
            this.MainWindowClassLabel.Location = new System.Drawing.Point(14, 109);
            this.MainWindowClassLabel.Name = "MainWindowClassLabel";
            this.MainWindowClassLabel.Size = new System.Drawing.Size(37, 15);
            this.MainWindowClassLabel.TabIndex = 9;
            this.MainWindowClassLabel.Text = "Class";
            // 
            // MainWindowTitleText
            // 
            this.MainWindowTitleText.BackColor = System.Drawing.SystemColors.Window;
            this.MainWindowTitleText.Location = new System.Drawing.Point(103, 73);
            this.MainWindowTitleText.Name = "MainWindowTitleText";
            this.MainWindowTitleText.Size = new System.Drawing.Size(231, 23);
            this.MainWindowTitleText.TabIndex = 12;
            // 
            // MainWindowTitleLabel
            // 
            this.MainWindowTitleLabel.AutoSize = true;
            this.MainWindowTitleLabel.Location = new System.Drawing.Point(14, 76);
            this.MainWindowTitleLabel.Name = "MainWindowTitleLabel";
            this.MainWindowTitleLabel.Size = new System.Drawing.Size(31, 15);
            this.MainWindowTitleLabel.TabIndex = 10;
            this.MainWindowTitleLabel.Text = "Title";
            // 
            // MainWindowClassText
            // 
            this.MainWindowClassText.BackColor = System.Drawing.SystemColors.Window;
            this.MainWindowClassText.Location = new System.Drawing.Point(103, 105);
            this.MainWindowClassText.Name = "MainWindowClassText";
            this.MainWindowClassText.Size = new System.Drawing.Size(231, 23);
            this.MainWindowClassText.TabIndex = 11;
            // 
            // SelectedWindowAimButton
            // 
            this.SelectedWindowAimButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SelectedWindowAimButton.BackgroundImage = Properties.Resources.Aim;
            this.SelectedWindowAimButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.SelectedWindowAimButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.SelectedWindowAimButton.FlatAppearance.BorderSize = 2;
            this.SelectedWindowAimButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectedWindowAimButton.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SelectedWindowAimButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.SelectedWindowAimButton.ImageKey = "(none)";
            this.SelectedWindowAimButton.Location = new System.Drawing.Point(13, 15);
            this.SelectedWindowAimButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.SelectedWindowAimButton.Name = "SelectedWindowAimButton";
            this.SelectedWindowAimButton.Size = new System.Drawing.Size(100, 95);
            this.SelectedWindowAimButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.SelectedWindowAimButton, "Find object");
            this.SelectedWindowAimButton.UseVisualStyleBackColor = true;
            this.SelectedWindowAimButton.Click += new System.EventHandler(this.SelectedWindowAimButton_Click);
            // 
            // ControlGroup
            // 
            this.ControlGroup.Controls.Add(this.ObjectSelectorText);
            this.ControlGroup.Controls.Add(this.ObjectSelectorLabel);
            this.ControlGroup.Controls.Add(this.SelectFromTreeButton);
            this.ControlGroup.Controls.Add(this.ObjectTitleText);
            this.ControlGroup.Controls.Add(this.ObjectClassText);
            this.ControlGroup.Controls.Add(this.ObjectTitleLabel);
            this.ControlGroup.Controls.Add(this.ObjectClassLabel);
            this.ControlGroup.Location = new System.Drawing.Point(130, 250);
            this.ControlGroup.Name = "ControlGroup";
            this.ControlGroup.Size = new System.Drawing.Size(350, 163);
            this.ControlGroup.TabIndex = 0;
            this.ControlGroup.TabStop = false;
            this.ControlGroup.Text = "Control Information";
            // 
            // ObjectSelectorText
            // 
            this.ObjectSelectorText.BackColor = System.Drawing.SystemColors.Control;
            this.ObjectSelectorText.Location = new System.Drawing.Point(107, 93);
            this.ObjectSelectorText.Name = "ObjectSelectorText";
            this.ObjectSelectorText.ReadOnly = true;
            this.ObjectSelectorText.Size = new System.Drawing.Size(229, 23);
            this.ObjectSelectorText.TabIndex = 5;
            this.ObjectSelectorText.Visible = false;
            // 
            // ObjectSelectorLabel
            // 
            this.ObjectSelectorLabel.AutoSize = true;
            this.ObjectSelectorLabel.Location = new System.Drawing.Point(18, 96);
            this.ObjectSelectorLabel.Name = "ObjectSelectorLabel";
            this.ObjectSelectorLabel.Size = new System.Drawing.Size(18, 15);
            this.ObjectSelectorLabel.TabIndex = 4;
            this.ObjectSelectorLabel.Text = "Id";
            this.ObjectSelectorLabel.Visible = false;
            // 
            // SelectFromTreeButton
            // 
            this.SelectFromTreeButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SelectFromTreeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectFromTreeButton.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SelectFromTreeButton.Location = new System.Drawing.Point(238, 130);
            this.SelectFromTreeButton.Name = "SelectFromTreeButton";
            this.SelectFromTreeButton.Size = new System.Drawing.Size(100, 23);
            this.SelectFromTreeButton.TabIndex = 20;
            this.SelectFromTreeButton.Text = "FROM TREE...";
            this.toolTip1.SetToolTip(this.SelectFromTreeButton, "Try to focus the selected node");
            this.SelectFromTreeButton.UseVisualStyleBackColor = true;
            this.SelectFromTreeButton.Visible = false;
            this.SelectFromTreeButton.Click += new System.EventHandler(this.SelectFromTreeButton_Click);
            // 
            // ObjectTitleText
            // 
            this.ObjectTitleText.BackColor = System.Drawing.SystemColors.Control;
            this.ObjectTitleText.Location = new System.Drawing.Point(107, 61);
            this.ObjectTitleText.Name = "ObjectTitleText";
            this.ObjectTitleText.ReadOnly = true;
            this.ObjectTitleText.Size = new System.Drawing.Size(229, 23);
            this.ObjectTitleText.TabIndex = 3;
            // 
            // ObjectClassText
            // 
            this.ObjectClassText.BackColor = System.Drawing.SystemColors.Control;
            this.ObjectClassText.Location = new System.Drawing.Point(107, 31);
            this.ObjectClassText.Name = "ObjectClassText";
            this.ObjectClassText.ReadOnly = true;
            this.ObjectClassText.Size = new System.Drawing.Size(229, 23);
            this.ObjectClassText.TabIndex = 2;
            // 
            // ObjectTitleLabel
            // 
            this.ObjectTitleLabel.AutoSize = true;
            this.ObjectTitleLabel.Location = new System.Drawing.Point(18, 65);
            this.ObjectTitleLabel.Name = "ObjectTitleLabel";
            this.ObjectTitleLabel.Size = new System.Drawing.Size(31, 15);
            this.ObjectTitleLabel.TabIndex = 1;
            this.ObjectTitleLabel.Text = "Title";
            // 
            // ObjectClassLabel
            // 
            this.ObjectClassLabel.AutoSize = true;
            this.ObjectClassLabel.Location = new System.Drawing.Point(18, 35);
            this.ObjectClassLabel.Name = "ObjectClassLabel";
            this.ObjectClassLabel.Size = new System.Drawing.Size(37, 15);
            this.ObjectClassLabel.TabIndex = 0;
            this.ObjectClassLabel.Text = "Class";
            // 
            // InPrivateBrowsingCheckbox
            // 
            this.InPrivateBrowsingCheckbox.AutoSize = true;
            this.InPrivateBrowsingCheckbox.Location = new System.Drawing.Point(17, 175);
            this.InPrivateBrowsingCheckbox.Name = "InPrivateBrowsingCheckbox";
            this.InPrivateBrowsingCheckbox.Size = new System.Drawing.Size(153, 19);
            this.InPrivateBrowsingCheckbox.TabIndex = 21;
            this.InPrivateBrowsingCheckbox.Text = "Use InPrivate Browsing";
            this.InPrivateBrowsingCheckbox.UseVisualStyleBackColor = true;
            // 
            // ExecuteButton
            // 
            this.ExecuteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.ExecuteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ExecuteButton.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ExecuteButton.Location = new System.Drawing.Point(224, 22);
            this.ExecuteButton.Name = "ExecuteButton";
            this.ExecuteButton.Size = new System.Drawing.Size(100, 23);
            this.ExecuteButton.TabIndex = 15;
            this.ExecuteButton.Text = "EXECUTE";
            this.toolTip1.SetToolTip(this.ExecuteButton, "Try to focus the selected node");
            this.ExecuteButton.UseVisualStyleBackColor = true;
            this.ExecuteButton.Click += new System.EventHandler(this.ExecuteButton_Click);
            // 
            // CopyToClipBoardButton
            // 
            this.CopyToClipBoardButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.CopyToClipBoardButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CopyToClipBoardButton.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.CopyToClipBoardButton.Location = new System.Drawing.Point(332, 22);
            this.CopyToClipBoardButton.Name = "CopyToClipBoardButton";
            this.CopyToClipBoardButton.Size = new System.Drawing.Size(121, 23);
            this.CopyToClipBoardButton.TabIndex = 16;
            this.CopyToClipBoardButton.Text = "TO CLIPBOARD";
            this.toolTip1.SetToolTip(this.CopyToClipBoardButton, "Try to focus the selected node");
            this.CopyToClipBoardButton.UseVisualStyleBackColor = true;
            this.CopyToClipBoardButton.Click += new System.EventHandler(this.CopyToClipBoardButton_Click);
            // 
            // StartInteractionButton
            // 
            this.StartInteractionButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.StartInteractionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartInteractionButton.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.StartInteractionButton.Location = new System.Drawing.Point(13, 137);
            this.StartInteractionButton.Name = "StartInteractionButton";
            this.StartInteractionButton.Size = new System.Drawing.Size(100, 53);
            this.StartInteractionButton.TabIndex = 23;
            this.StartInteractionButton.Text = StartInteraction;
            this.toolTip1.SetToolTip(this.StartInteractionButton, "Capture mouse clicks and keyboard input and generate script code");
            this.StartInteractionButton.UseVisualStyleBackColor = true;
            this.StartInteractionButton.Visible = false;
            this.StartInteractionButton.Click += new System.EventHandler(this.StartInteractionButton_Click);
            // 
            // MatchExactClickPointCheckBox
            // 
            this.MatchExactClickPointCheckBox.Location = new System.Drawing.Point(13, 199);
            this.MatchExactClickPointCheckBox.Name = "MatchExactClickPointCheckBox";
            this.MatchExactClickPointCheckBox.Size = new System.Drawing.Size(100, 36);
            this.MatchExactClickPointCheckBox.TabIndex = 24;
            this.MatchExactClickPointCheckBox.Text = "Use exact click location";
            this.toolTip1.SetToolTip(this.MatchExactClickPointCheckBox, "Generate click statements with coordinates");
            this.MatchExactClickPointCheckBox.UseVisualStyleBackColor = true;
            this.MatchExactClickPointCheckBox.Visible = false;
            // 
            // CopyExToClipboardChkBox
            // 
            this.CopyExToClipboardChkBox.Location = new System.Drawing.Point(224, 45);
            this.CopyExToClipboardChkBox.Name = "CopyExToClipboardChkBox";
            this.CopyExToClipboardChkBox.Size = new System.Drawing.Size(168, 29);
            this.CopyExToClipboardChkBox.TabIndex = 25;
            this.CopyExToClipboardChkBox.Text = "Copy execute to clipboard";
            this.toolTip1.SetToolTip(this.CopyExToClipboardChkBox, "Generate click statements with coordinates");
            this.CopyExToClipboardChkBox.UseVisualStyleBackColor = true;
            this.CopyExToClipboardChkBox.CheckedChanged += new System.EventHandler(this.CopyExToClipboardChkBox_CheckedChanged);
            // 
            // ActionGroup
            // 
            this.ActionGroup.Controls.Add(this.CopyExToClipboardChkBox);
            this.ActionGroup.Controls.Add(this.CopyToClipBoardButton);
            this.ActionGroup.Controls.Add(this.ExecuteButton);
            this.ActionGroup.Controls.Add(this.CodeLabel);
            this.ActionGroup.Controls.Add(this.CodeText);
            this.ActionGroup.Controls.Add(this.ActionSelector);
            this.ActionGroup.Location = new System.Drawing.Point(13, 414);
            this.ActionGroup.Name = "ActionGroup";
            this.ActionGroup.Size = new System.Drawing.Size(467, 113);
            this.ActionGroup.TabIndex = 18;
            this.ActionGroup.TabStop = false;
            this.ActionGroup.Text = "Action";
            // 
            // CodeLabel
            // 
            this.CodeLabel.AutoSize = true;
            this.CodeLabel.Location = new System.Drawing.Point(6, 59);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new System.Drawing.Size(78, 15);
            this.CodeLabel.TabIndex = 4;
            this.CodeLabel.Text = "Code Snippet";
            // 
            // CodeText
            // 
            this.CodeText.BackColor = System.Drawing.SystemColors.Control;
            this.CodeText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.CodeText.Location = new System.Drawing.Point(6, 77);
            this.CodeText.Name = "CodeText";
            this.CodeText.ReadOnly = true;
            this.CodeText.Size = new System.Drawing.Size(447, 22);
            this.CodeText.TabIndex = 1;
            this.CodeText.WordWrap = false;
            // 
            // ActionSelector
            // 
            this.ActionSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActionSelector.FormattingEnabled = true;
            this.ActionSelector.Location = new System.Drawing.Point(6, 22);
            this.ActionSelector.Name = "ActionSelector";
            this.ActionSelector.Size = new System.Drawing.Size(211, 23);
            this.ActionSelector.TabIndex = 0;
            this.ActionSelector.SelectedIndexChanged += new System.EventHandler(this.ActionSelector_SelectedIndexChanged);
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(19, 531);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(16, 15);
            this.StatusLabel.TabIndex = 19;
            this.StatusLabel.Text = "...";
            // 
            // applicationTypeTab
            // 
            this.applicationTypeTab.Controls.Add(this.win32ApplicationTab);
            this.applicationTypeTab.Controls.Add(this.browserTab);
            this.applicationTypeTab.Location = new System.Drawing.Point(130, 12);
            this.applicationTypeTab.Name = "applicationTypeTab";
            this.applicationTypeTab.SelectedIndex = 0;
            this.applicationTypeTab.Size = new System.Drawing.Size(350, 232);
            this.applicationTypeTab.TabIndex = 22;
            this.applicationTypeTab.SelectedIndexChanged += new System.EventHandler(this.applicationTypeTab_SelectedIndexChanged);
            this.applicationTypeTab.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.applicationTypeTab_Selecting);
            // 
            // win32ApplicationTab
            // 
            this.win32ApplicationTab.Controls.Add(this.StartApplicationButton);
            this.win32ApplicationTab.Controls.Add(this.WorkingFolderLabel);
            this.win32ApplicationTab.Controls.Add(this.WorkingFolderText);
            this.win32ApplicationTab.Controls.Add(this.CommandLineLabel);
            this.win32ApplicationTab.Controls.Add(this.MainWindowProcessLabel);
            this.win32ApplicationTab.Controls.Add(this.MainWindowClassText);
            this.win32ApplicationTab.Controls.Add(this.CommandLineText);
            this.win32ApplicationTab.Controls.Add(this.MainWindowTitleLabel);
            this.win32ApplicationTab.Controls.Add(this.MainWindowProcessText);
            this.win32ApplicationTab.Controls.Add(this.MainWindowTitleText);
            this.win32ApplicationTab.Controls.Add(this.MainWindowClassLabel);
            this.win32ApplicationTab.Location = new System.Drawing.Point(4, 24);
            this.win32ApplicationTab.Name = "win32ApplicationTab";
            this.win32ApplicationTab.Padding = new System.Windows.Forms.Padding(3);
            this.win32ApplicationTab.Size = new System.Drawing.Size(342, 204);
            this.win32ApplicationTab.TabIndex = 0;
            this.win32ApplicationTab.Text = "Win32 Application";
            this.win32ApplicationTab.UseVisualStyleBackColor = true;
            // 
            // StartApplicationButton
            // 
            this.StartApplicationButton.BackColor = System.Drawing.SystemColors.Window;
            this.StartApplicationButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.StartApplicationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartApplicationButton.Location = new System.Drawing.Point(247, 165);
            this.StartApplicationButton.Name = "StartApplicationButton";
            this.StartApplicationButton.Size = new System.Drawing.Size(87, 30);
            this.StartApplicationButton.TabIndex = 19;
            this.StartApplicationButton.Text = "START";
            this.StartApplicationButton.UseVisualStyleBackColor = false;
            this.StartApplicationButton.Click += new System.EventHandler(this.StartApplicationButton_Click);
            // 
            // WorkingFolderLabel
            // 
            this.WorkingFolderLabel.AutoSize = true;
            this.WorkingFolderLabel.Location = new System.Drawing.Point(14, 44);
            this.WorkingFolderLabel.Name = "WorkingFolderLabel";
            this.WorkingFolderLabel.Size = new System.Drawing.Size(89, 15);
            this.WorkingFolderLabel.TabIndex = 18;
            this.WorkingFolderLabel.Text = "Working folder";
            // 
            // WorkingFolderText
            // 
            this.WorkingFolderText.BackColor = System.Drawing.SystemColors.Window;
            this.WorkingFolderText.Location = new System.Drawing.Point(103, 41);
            this.WorkingFolderText.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.WorkingFolderText.Name = "WorkingFolderText";
            this.WorkingFolderText.Size = new System.Drawing.Size(231, 23);
            this.WorkingFolderText.TabIndex = 17;
            // 
            // browserTab
            // 
            this.browserTab.Controls.Add(this.InPrivateBrowsingCheckbox);
            this.browserTab.Controls.Add(this.browserSelector);
            this.browserTab.Controls.Add(this.browserSelectorLabel);
            this.browserTab.Controls.Add(this.startUrlText);
            this.browserTab.Controls.Add(this.startUrlLabel);
            this.browserTab.Controls.Add(this.startBrowserButton);
            this.browserTab.Location = new System.Drawing.Point(4, 24);
            this.browserTab.Name = "browserTab";
            this.browserTab.Padding = new System.Windows.Forms.Padding(3);
            this.browserTab.Size = new System.Drawing.Size(342, 204);
            this.browserTab.TabIndex = 1;
            this.browserTab.Text = "Web Browser";
            this.browserTab.UseVisualStyleBackColor = true;
            // 
            // browserSelector
            // 
            this.browserSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.browserSelector.FormattingEnabled = true;
            this.browserSelector.Location = new System.Drawing.Point(75, 18);
            this.browserSelector.Name = "browserSelector";
            this.browserSelector.Size = new System.Drawing.Size(254, 23);
            this.browserSelector.TabIndex = 4;
            // 
            // browserSelectorLabel
            // 
            this.browserSelectorLabel.AutoSize = true;
            this.browserSelectorLabel.Location = new System.Drawing.Point(12, 20);
            this.browserSelectorLabel.Name = "browserSelectorLabel";
            this.browserSelectorLabel.Size = new System.Drawing.Size(52, 15);
            this.browserSelectorLabel.TabIndex = 3;
            this.browserSelectorLabel.Text = "Browser";
            // 
            // startUrlText
            // 
            this.startUrlText.Location = new System.Drawing.Point(75, 54);
            this.startUrlText.Name = "startUrlText";
            this.startUrlText.Size = new System.Drawing.Size(255, 23);
            this.startUrlText.TabIndex = 2;
            this.startUrlText.Text = "http://example.com";
            this.startUrlText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startUrlText_KeyDown);
            // 
            // startUrlLabel
            // 
            this.startUrlLabel.AutoSize = true;
            this.startUrlLabel.Location = new System.Drawing.Point(12, 58);
            this.startUrlLabel.Name = "startUrlLabel";
            this.startUrlLabel.Size = new System.Drawing.Size(24, 15);
            this.startUrlLabel.TabIndex = 1;
            this.startUrlLabel.Text = "Url";
            // 
            // startBrowserButton
            // 
            this.startBrowserButton.BackColor = System.Drawing.SystemColors.Window;
            this.startBrowserButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.startBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.startBrowserButton.Location = new System.Drawing.Point(249, 168);
            this.startBrowserButton.Name = "startBrowserButton";
            this.startBrowserButton.Size = new System.Drawing.Size(87, 30);
            this.startBrowserButton.TabIndex = 0;
            this.startBrowserButton.Text = "START";
            this.startBrowserButton.UseVisualStyleBackColor = false;
            this.startBrowserButton.Click += new System.EventHandler(this.startBrowserButton_Click);
            // 
            // WarningLabel
            // 
            this.WarningLabel.AutoSize = true;
            this.WarningLabel.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.WarningLabel.Location = new System.Drawing.Point(19, 562);
            this.WarningLabel.Name = "WarningLabel";
            this.WarningLabel.Size = new System.Drawing.Size(16, 15);
            this.WarningLabel.TabIndex = 25;
            this.WarningLabel.Text = "...";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(493, 586);
            this.Controls.Add(this.WarningLabel);
            this.Controls.Add(this.MatchExactClickPointCheckBox);
            this.Controls.Add(this.StartInteractionButton);
            this.Controls.Add(this.applicationTypeTab);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ActionGroup);
            this.Controls.Add(this.ControlGroup);
            this.Controls.Add(this.SelectedWindowAimButton);
            this.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Opacity = 0.95D;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application XRay";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new System.EventHandler(this.Main_Load);
            this.ControlGroup.ResumeLayout(false);
            this.ControlGroup.PerformLayout();
            this.ActionGroup.ResumeLayout(false);
            this.ActionGroup.PerformLayout();
            this.applicationTypeTab.ResumeLayout(false);
            this.win32ApplicationTab.ResumeLayout(false);
            this.win32ApplicationTab.PerformLayout();
            this.browserTab.ResumeLayout(false);
            this.browserTab.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox ControlGroup;
        private System.Windows.Forms.TextBox ObjectTitleText;
        private System.Windows.Forms.TextBox ObjectClassText;
        private System.Windows.Forms.Label ObjectTitleLabel;
        private System.Windows.Forms.Label ObjectClassLabel;
        private System.Windows.Forms.Label MainWindowClassLabel;
        private System.Windows.Forms.Button SelectedWindowAimButton;
        private System.Windows.Forms.TextBox MainWindowTitleText;
        private System.Windows.Forms.Label MainWindowTitleLabel;
        private System.Windows.Forms.TextBox MainWindowClassText;
        private System.Windows.Forms.Label CommandLineLabel;
        private System.Windows.Forms.Label MainWindowProcessLabel;
        private System.Windows.Forms.TextBox CommandLineText;
        private System.Windows.Forms.TextBox MainWindowProcessText;
        private System.Windows.Forms.GroupBox ActionGroup;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.TextBox CodeText;
        private System.Windows.Forms.ComboBox ActionSelector;
        private System.Windows.Forms.Button CopyToClipBoardButton;
        private System.Windows.Forms.Button ExecuteButton;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Button SelectFromTreeButton;
        private System.Windows.Forms.TabControl applicationTypeTab;
        private System.Windows.Forms.TabPage win32ApplicationTab;
        private System.Windows.Forms.TabPage browserTab;
        private System.Windows.Forms.Button startBrowserButton;
        private System.Windows.Forms.ComboBox browserSelector;
        private System.Windows.Forms.Label browserSelectorLabel;
        private System.Windows.Forms.TextBox startUrlText;
        private System.Windows.Forms.Label startUrlLabel;
        private System.Windows.Forms.TextBox ObjectSelectorText;
        private System.Windows.Forms.Label ObjectSelectorLabel;
        private System.Windows.Forms.Label WorkingFolderLabel;
        private System.Windows.Forms.TextBox WorkingFolderText;
        private System.Windows.Forms.Button StartApplicationButton;
        private System.Windows.Forms.Button StartInteractionButton;
        private System.Windows.Forms.CheckBox MatchExactClickPointCheckBox;
        private System.Windows.Forms.CheckBox InPrivateBrowsingCheckbox;
        private System.Windows.Forms.Label WarningLabel;
        private System.Windows.Forms.CheckBox CopyExToClipboardChkBox;
    }
}
