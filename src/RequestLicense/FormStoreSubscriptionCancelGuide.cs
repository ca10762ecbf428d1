/*
 * Windows Forms dialog that shows fixed Japanese steps for turning off a subscription's recurring
 * billing; its only action is a button that closes it.
 */
using System;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.RequestLicense
{
    public class FormStoreSubscriptionCancelGuide : Form
    {
        private System.ComponentModel.IContainer? components;

        private Label? labelTitle;
        private Label? labelIntro;
        private Label? labelStep1;
        private Label? labelStep2;
        private Label? labelStep3;
        private Label? labelStep4;
        private Label? labelNote1;
        private Label? labelNote2;
        private Button? buttonClose;

        public FormStoreSubscriptionCancelGuide()
        {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base form,
        /// which also disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls sit at fixed pixel positions, and AutoScaleMode None stops any rescaling for
        /// DPI or font.
        /// </summary>
        private void InitializeComponent()
        {
            labelTitle = new Label();
            labelIntro = new Label();
            labelStep1 = new Label();
            labelStep2 = new Label();
            labelStep3 = new Label();
            labelStep4 = new Label();
            labelNote1 = new Label();
            labelNote2 = new Label();
            buttonClose = new Button();
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.Font = new System.Drawing.Font("ＭＳ ゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            labelTitle.Location = new System.Drawing.Point(254, 9);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new System.Drawing.Size(274, 24);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "サブスク版の終了手順";
            // 
            // labelIntro
            // 
            labelIntro.AutoSize = true;
            labelIntro.Location = new System.Drawing.Point(36, 57);
            labelIntro.Name = "labelIntro";
            labelIntro.Size = new System.Drawing.Size(631, 16);
            labelIntro.TabIndex = 1;
            labelIntro.Text = "次回以降の課金を止めるには、Microsoft アカウントで定期請求をオフにしてください。";
            // 
            // labelStep1
            // 
            labelStep1.AutoSize = true;
            labelStep1.Location = new System.Drawing.Point(46, 104);
            labelStep1.Name = "labelStep1";
            labelStep1.Size = new System.Drawing.Size(519, 16);
            labelStep1.TabIndex = 2;
            labelStep1.Text = "1. ブラウザーで account.microsoft.com にサインインします。";
            // 
            // labelStep2
            // 
            labelStep2.AutoSize = true;
            labelStep2.Location = new System.Drawing.Point(46, 134);
            labelStep2.Name = "labelStep2";
            labelStep2.Size = new System.Drawing.Size(495, 16);
            labelStep2.TabIndex = 3;
            labelStep2.Text = "2. 「サービスとサブスクリプション」を開きます。";
            // 
            // labelStep3
            // 
            labelStep3.AutoSize = true;
            labelStep3.Location = new System.Drawing.Point(46, 164);
            labelStep3.Name = "labelStep3";
            labelStep3.Size = new System.Drawing.Size(615, 16);
            labelStep3.TabIndex = 4;
            labelStep3.Text = "3. Zebra7 のサブスクを選び、「管理」をクリックします。";
            // 
            // labelStep4
            // 
            labelStep4.AutoSize = true;
            labelStep4.Location = new System.Drawing.Point(46, 194);
            labelStep4.Name = "labelStep4";
            labelStep4.Size = new System.Drawing.Size(583, 16);
            labelStep4.TabIndex = 5;
            labelStep4.Text = "4. 「定期請求をオフ」または「解約」を選択して完了します。";
            // 
            // labelNote1
            // 
            labelNote1.AutoSize = true;
            labelNote1.Location = new System.Drawing.Point(46, 247);
            labelNote1.Name = "labelNote1";
            labelNote1.Size = new System.Drawing.Size(623, 16);
            labelNote1.TabIndex = 6;
            labelNote1.Text = "※ 解約後も現在の請求期間が終了するまではサブスク版を利用できます。";
            // 
            // labelNote2
            // 
            labelNote2.AutoSize = true;
            labelNote2.Location = new System.Drawing.Point(46, 277);
            labelNote2.Name = "labelNote2";
            labelNote2.Size = new System.Drawing.Size(679, 16);
            labelNote2.TabIndex = 7;
            labelNote2.Text = "※ 手続き後は Zebra7 のライセンスタブで「再確認」を押して状態を更新してください。";
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.Location = new System.Drawing.Point(657, 313);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(137, 31);
            buttonClose.TabIndex = 8;
            buttonClose.Text = "閉じる";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;
            // 
            // FormStoreSubscriptionCancelGuide
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(806, 356);
            Controls.Add(buttonClose);
            Controls.Add(labelNote2);
            Controls.Add(labelNote1);
            Controls.Add(labelStep4);
            Controls.Add(labelStep3);
            Controls.Add(labelStep2);
            Controls.Add(labelStep1);
            Controls.Add(labelIntro);
            Controls.Add(labelTitle);
            Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            Name = "FormStoreSubscriptionCancelGuide";
            StartPosition = FormStartPosition.CenterParent;
            Text = "サブスク版の終了手順";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
