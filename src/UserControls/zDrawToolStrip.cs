/*
 * Tool strip that drives a Print.FreeDesign.zPictureBox, which must be assigned through
 * ZPictureBox before any button is clicked. The seven mode buttons carry a zMouseMode in Tag and
 * share one handler. It unchecks them all, passes the clicked button's mode to the picture box and
 * re-checks that button, so one mode shows as pressed. The four alignment buttons call LineLeft,
 * LineRight, LineTop or LineBottom on the picture box and are not checkable.
 */
namespace Fenroza.com.Zebra7.UserControls
{
	internal class zDrawToolStrip : System.Windows.Forms.ToolStrip
	{
		System.Windows.Forms.ToolStripButton toolStripButtonArrow;
		System.Windows.Forms.ToolStripButton toolStripButtonData;
		System.Windows.Forms.ToolStripButton toolStripButtonLabel;
		System.Windows.Forms.ToolStripButton toolStripButtonLine;
		System.Windows.Forms.ToolStripButton toolStripButtonImage;
		System.Windows.Forms.ToolStripButton toolStripButtonImageFile;
		System.Windows.Forms.ToolStripButton toolStripButtonRectangle;
		System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		System.Windows.Forms.ToolStripButton toolStripButtonLineLeft;
		System.Windows.Forms.ToolStripButton toolStripButtonLineRight;
		System.Windows.Forms.ToolStripButton toolStripButtonLineTop;
		System.Windows.Forms.ToolStripButton toolStripButtonLineBottom;
		Print.FreeDesign.zPictureBox zPBData;

		public Print.FreeDesign.zPictureBox ZPictureBox
		{
			get => zPBData;
			set => zPBData = value;
		}

		public zDrawToolStrip()
		{
			InitializeComponent();
			// Only the check mark is set here; no mode is sent to the picture box.
			toolStripButtonArrow.Checked = true;
		}
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new(typeof(zDrawToolStrip));
			this.toolStripButtonArrow = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonData = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLabel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLine = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonImage = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonImageFile = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRectangle = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonLineLeft = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLineRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLineTop = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLineBottom = new System.Windows.Forms.ToolStripButton();
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonArrow,
			this.toolStripButtonData,
			this.toolStripButtonLabel,
			this.toolStripButtonLine,
			this.toolStripButtonRectangle,
			this.toolStripButtonImage,
			this.toolStripButtonImageFile,
			this.toolStripSeparator1,
			this.toolStripButtonLineLeft,
			this.toolStripButtonLineRight,
			this.toolStripButtonLineTop,
			this.toolStripButtonLineBottom});
			// 
			// toolStripButtonArrow
			// 
			this.toolStripButtonArrow.CheckOnClick = true;
			this.toolStripButtonArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonArrow.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonArrow.Image");
			this.toolStripButtonArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonArrow.Name = "toolStripButtonArrow";
			this.toolStripButtonArrow.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonArrow.Tag = Print.FreeDesign.zMouseMode.Arrow;
			this.toolStripButtonArrow.Text = "矢印";
			this.toolStripButtonArrow.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonData
			// 
			this.toolStripButtonData.CheckOnClick = true;
			this.toolStripButtonData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonData.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonData.Image");
			this.toolStripButtonData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonData.Name = "toolStripButtonData";
			this.toolStripButtonData.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonData.Tag = Print.FreeDesign.zMouseMode.Data;
			this.toolStripButtonData.Text = "データ";
			this.toolStripButtonData.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonLabel
			// 
			this.toolStripButtonLabel.CheckOnClick = true;
			this.toolStripButtonLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLabel.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLabel.Image");
			this.toolStripButtonLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLabel.Name = "toolStripButtonLabel";
			this.toolStripButtonLabel.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLabel.Tag = Print.FreeDesign.zMouseMode.Label;
			this.toolStripButtonLabel.Text = "ラベル";
			this.toolStripButtonLabel.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonLine
			// 
			this.toolStripButtonLine.CheckOnClick = true;
			this.toolStripButtonLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLine.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLine.Image");
			this.toolStripButtonLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLine.Name = "toolStripButtonLine";
			this.toolStripButtonLine.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLine.Tag = Print.FreeDesign.zMouseMode.Line;
			this.toolStripButtonLine.Text = "直線";
			this.toolStripButtonLine.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonImage
			// 
			this.toolStripButtonImage.CheckOnClick = true;
			this.toolStripButtonImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonImage.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonImage.Image");
			this.toolStripButtonImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonImage.Name = "toolStripButtonImage";
			this.toolStripButtonImage.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonImage.Tag = Print.FreeDesign.zMouseMode.Image;
			this.toolStripButtonImage.Text = "イメージ";
			this.toolStripButtonImage.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonImageFile
			// 
			this.toolStripButtonImageFile.CheckOnClick = true;
			this.toolStripButtonImageFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonImageFile.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonImageFile.Image");
			this.toolStripButtonImageFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonImageFile.Name = "toolStripButtonImageFile";
			this.toolStripButtonImageFile.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonImageFile.Tag = Print.FreeDesign.zMouseMode.ExtImageFile;
			this.toolStripButtonImageFile.Text = "イメージファイル";
			this.toolStripButtonImageFile.ToolTipText = "イメージファイル";
			this.toolStripButtonImageFile.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonRectangle
			// 
			this.toolStripButtonRectangle.CheckOnClick = true;
			this.toolStripButtonRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRectangle.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonRectangle.Image");
			this.toolStripButtonRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRectangle.Name = "toolStripButtonRectangle";
			this.toolStripButtonRectangle.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRectangle.Tag = Print.FreeDesign.zMouseMode.Rectangle;
			this.toolStripButtonRectangle.Text = "四角形";
			this.toolStripButtonRectangle.ToolTipText = "四角形";
			this.toolStripButtonRectangle.Click += new System.EventHandler(toolStripButtonMode_Click);
			// 
			// toolStripButtonLineLeft
			// 
			this.toolStripButtonLineLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLineLeft.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLineLeft.Image");
			this.toolStripButtonLineLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLineLeft.Name = "toolStripButtonLineLeft";
			this.toolStripButtonLineLeft.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLineLeft.Text = "toolStripButton1";
			this.toolStripButtonLineLeft.ToolTipText = "左揃え";
			this.toolStripButtonLineLeft.Click += new System.EventHandler(toolStripButtonLineLeft_Click);
			// 
			// toolStripButtonLineRight
			// 
			this.toolStripButtonLineRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLineRight.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLineRight.Image");
			this.toolStripButtonLineRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLineRight.Name = "toolStripButtonLineRight";
			this.toolStripButtonLineRight.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLineRight.Text = "toolStripButton2";
			this.toolStripButtonLineRight.ToolTipText = "右揃え";
			this.toolStripButtonLineRight.Click += new System.EventHandler(toolStripButtonLineRight_Click);
			// 
			// toolStripButtonLineTop
			// 
			this.toolStripButtonLineTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLineTop.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLineTop.Image");
			this.toolStripButtonLineTop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLineTop.Name = "toolStripButtonLineTop";
			this.toolStripButtonLineTop.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLineTop.Text = "toolStripButton3";
			this.toolStripButtonLineTop.ToolTipText = "上揃え";
			this.toolStripButtonLineTop.Click += new System.EventHandler(toolStripButtonLineTop_Click);
			// 
			// toolStripButtonLineBottom
			// 
			this.toolStripButtonLineBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLineBottom.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonLineBottom.Image");
			this.toolStripButtonLineBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLineBottom.Name = "toolStripButtonLineBottom";
			this.toolStripButtonLineBottom.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonLineBottom.Text = "toolStripButton4";
			this.toolStripButtonLineBottom.ToolTipText = "下揃え";
			this.toolStripButtonLineBottom.Click += new System.EventHandler(toolStripButtonLineBottom_Click);
		}

		void toolStripButtonMode_Click(object sender, System.EventArgs e)
		{
			UnpushAll();
			// Tag must hold a zMouseMode, which this cast unboxes.
			zPBData.MouseMode = (Print.FreeDesign.zMouseMode)(sender as System.Windows.Forms.ToolStripButton).Tag;
			(sender as System.Windows.Forms.ToolStripButton).Checked = true;
		}

		void toolStripButtonLineLeft_Click(object sender, System.EventArgs e)
		{
			zPBData.LineLeft();
		}

		void toolStripButtonLineRight_Click(object sender, System.EventArgs e)
		{
			zPBData.LineRight();
		}

		void toolStripButtonLineTop_Click(object sender, System.EventArgs e)
		{
			zPBData.LineTop();
		}

		void toolStripButtonLineBottom_Click(object sender, System.EventArgs e)
		{
			zPBData.LineBottom();
		}

		/// <summary>
		/// The alignment buttons are left out because nothing makes them checked.
		/// </summary>
		private void UnpushAll()
		{
			toolStripButtonArrow.Checked = false;
			toolStripButtonData.Checked = false;
			toolStripButtonLabel.Checked = false;
			toolStripButtonLine.Checked = false;
			toolStripButtonImage.Checked = false;
			toolStripButtonImageFile.Checked = false;
			toolStripButtonRectangle.Checked = false;
		}
	}
}
