using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

namespace PWTopologyScan.Controls.Issues
{
    partial class ctrlIssueDeviceMatch
    {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlIssueDeviceMatch));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.gridData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panelDebug = new System.Windows.Forms.Panel();
            this.lblMatchCalculation = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelButtonsTop = new System.Windows.Forms.Panel();
            this.chkSave = new System.Windows.Forms.CheckBox();
            this.btMore = new System.Windows.Forms.Button();
            this.gridSemantic = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panelButtonsBottom = new System.Windows.Forms.Panel();
            this.btApply = new PWUtil5.ButtonLibrary.CommandButton();
            this.btCancel = new PWUtil5.ButtonLibrary.CommandButton();
            this.imgLstSemantic = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.panelDebug.SuspendLayout();
            this.panelButtonsTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSemantic)).BeginInit();
            this.panelButtonsBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 36);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gridData);
            this.splitContainer.Panel1.Controls.Add(this.panelDebug);
            this.splitContainer.Panel1.Controls.Add(this.panelButtonsTop);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.gridSemantic);
            this.splitContainer.Panel2.Controls.Add(this.panelButtonsBottom);
            this.splitContainer.Size = new System.Drawing.Size(345, 494);
            this.splitContainer.SplitterDistance = 234;
            this.splitContainer.TabIndex = 1;
            // 
            // gridData
            // 
            this.gridData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridData.AllowEditing = false;
            this.gridData.ColumnInfo = resources.GetString("gridData.ColumnInfo");
            this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridData.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.gridData.ExtendLastCol = true;
            this.gridData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridData.Location = new System.Drawing.Point(0, 0);
            this.gridData.Name = "gridData";
            this.gridData.Rows.Count = 1;
            this.gridData.Rows.DefaultSize = 17;
            this.gridData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridData.Size = new System.Drawing.Size(345, 121);
            this.gridData.StyleInfo = resources.GetString("gridData.StyleInfo");
            this.gridData.TabIndex = 5;
            this.gridData.Tree.Column = 0;
            this.gridData.Tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("gridData.Tree.NodeImageCollapsed")));
            this.gridData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("gridData.Tree.NodeImageExpanded")));
            this.gridData.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.SimpleLeaf;
            this.gridData.RowColChange += new System.EventHandler(this.gridData_RowColChange);
            // 
            // panelDebug
            // 
            this.panelDebug.Controls.Add(this.lblMatchCalculation);
            this.panelDebug.Controls.Add(this.label1);
            this.panelDebug.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDebug.Location = new System.Drawing.Point(0, 121);
            this.panelDebug.Name = "panelDebug";
            this.panelDebug.Size = new System.Drawing.Size(345, 80);
            this.panelDebug.TabIndex = 7;
            // 
            // lblMatchCalculation
            // 
            this.lblMatchCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMatchCalculation.Location = new System.Drawing.Point(4, 27);
            this.lblMatchCalculation.Name = "lblMatchCalculation";
            this.lblMatchCalculation.Size = new System.Drawing.Size(337, 52);
            this.lblMatchCalculation.TabIndex = 1;
            this.lblMatchCalculation.Tag = "NOLANG";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 0;
            this.label1.Tag = "NOLANG";
            this.label1.Text = "Matchcalculation:";
            // 
            // panelButtonsTop
            // 
            this.panelButtonsTop.Controls.Add(this.chkSave);
            this.panelButtonsTop.Controls.Add(this.btMore);
            this.panelButtonsTop.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtonsTop.Location = new System.Drawing.Point(0, 201);
            this.panelButtonsTop.Name = "panelButtonsTop";
            this.panelButtonsTop.Size = new System.Drawing.Size(345, 33);
            this.panelButtonsTop.TabIndex = 6;
            // 
            // chkSave
            // 
            this.chkSave.AutoSize = true;
            this.chkSave.Location = new System.Drawing.Point(73, 8);
            this.chkSave.Name = "chkSave";
            this.chkSave.Size = new System.Drawing.Size(238, 17);
            this.chkSave.TabIndex = 1;
            this.chkSave.Text = "Save assignment for all devices of same type";
            this.chkSave.UseVisualStyleBackColor = true;
            // 
            // btMore
            // 
            this.btMore.Enabled = false;
            this.btMore.Location = new System.Drawing.Point(3, 6);
            this.btMore.Name = "btMore";
            this.btMore.Size = new System.Drawing.Size(64, 22);
            this.btMore.TabIndex = 0;
            this.btMore.Text = "More ...";
            this.btMore.UseVisualStyleBackColor = true;
            this.btMore.Click += new System.EventHandler(this.btMore_Click);
            // 
            // gridSemantic
            // 
            this.gridSemantic.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridSemantic.AllowEditing = false;
            this.gridSemantic.ColumnInfo = resources.GetString("gridSemantic.ColumnInfo");
            this.gridSemantic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSemantic.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.gridSemantic.ExtendLastCol = true;
            this.gridSemantic.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridSemantic.Location = new System.Drawing.Point(0, 0);
            this.gridSemantic.Name = "gridSemantic";
            this.gridSemantic.Rows.Count = 1;
            this.gridSemantic.Rows.DefaultSize = 17;
            this.gridSemantic.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridSemantic.Size = new System.Drawing.Size(345, 223);
            this.gridSemantic.StyleInfo = resources.GetString("gridSemantic.StyleInfo");
            this.gridSemantic.TabIndex = 7;
            this.gridSemantic.Tree.Column = 0;
            this.gridSemantic.Tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridSemantic.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("gridSemantic.Tree.NodeImageCollapsed")));
            this.gridSemantic.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("gridSemantic.Tree.NodeImageExpanded")));
            this.gridSemantic.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.SimpleLeaf;
            // 
            // panelButtonsBottom
            // 
            this.panelButtonsBottom.Controls.Add(this.btApply);
            this.panelButtonsBottom.Controls.Add(this.btCancel);
            this.panelButtonsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtonsBottom.Location = new System.Drawing.Point(0, 223);
            this.panelButtonsBottom.Name = "panelButtonsBottom";
            this.panelButtonsBottom.Size = new System.Drawing.Size(345, 33);
            this.panelButtonsBottom.TabIndex = 8;
            // 
            // btApply
            // 
            this.btApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btApply.Location = new System.Drawing.Point(152, 6);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(92, 22);
            this.btApply.TabIndex = 2;
            this.btApply.Text = "&Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(250, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(92, 22);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // imgLstSemantic
            // 
            this.imgLstSemantic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstSemantic.ImageStream")));
            this.imgLstSemantic.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLstSemantic.Images.SetKeyName(0, "SEMANTIC_INFO.png");
            this.imgLstSemantic.Images.SetKeyName(1, "SEMANTIC_NOMATCH.png");
            this.imgLstSemantic.Images.SetKeyName(2, "SEMANTIC_MATCH.png");
            this.imgLstSemantic.Images.SetKeyName(3, "SEMANTIC_NOTAPPLICABLE.png");
            this.imgLstSemantic.Images.SetKeyName(4, "SEMANTIC_NOTAVAILBLE.png");
            // 
            // ctrlIssueDeviceMatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitContainer);
            this.Name = "ctrlIssueDeviceMatch";
            this.Size = new System.Drawing.Size(345, 530);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.panelDebug.ResumeLayout(false);
            this.panelDebug.PerformLayout();
            this.panelButtonsTop.ResumeLayout(false);
            this.panelButtonsTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSemantic)).EndInit();
            this.panelButtonsBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private C1FlexGrid gridData;
        private Panel panelButtonsTop;
        private CheckBox chkSave;
        private Button btMore;
        private C1FlexGrid gridSemantic;
        private Panel panelButtonsBottom;
        private PWUtil5.ButtonLibrary.CommandButton btCancel;
        private PWUtil5.ButtonLibrary.CommandButton btApply;
        private ImageList imgLstSemantic;
        private Panel panelDebug;
        private Label lblMatchCalculation;
        private Label label1;
    }
}
