/*
 * A dialog for editing a photo book's bleeds in millimetres, with the page size shown next to
 * them. The constructor that takes a viewer fills the boxes from book.photoBook and works out
 * ratio once. confirm_Click uses that ratio and the screen DPI to turn each bleed into screen
 * pixels, stores the millimetre values back on photoBook, and passes the pixel values to
 * photoBook.ChangePage and book.ChangeBookSize. Cancel closes without changing the book.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PhotoBook
{
    public class WholeBookSize : Form
    {
        /// <summary>
        /// Builds the controls only: book stays null and ratio stays 0, so only the constructor
        /// taking a PhotoBookViewer prepares the dialog for confirm_Click.
        /// </summary>
        public WholeBookSize()
        {
            InitializeComponent();
        }
        private double ratio;
        PhotoBookViewer book = null;
        /// <summary>
        /// Never assigned in InitializeComponent, so Dispose skips it and only the base disposal
        /// runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox SizeX;
        private Label label2;
        private TextBox SizeY;
        private Label label3;
        private Label label4;
        private TextBox downBleed;
        private Label label5;
        private TextBox upBleed;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private TextBox leftBleed;
        private TextBox rightBleed;
        private Button button1;
        private Button button2;
        private CheckBox Symmetry;

        /// <summary>
        /// Reads the page size from book and derives ratio, on-screen size over print
        /// size, used later to turn millimetre bleeds into screen pixels.
        /// </summary>
        public WholeBookSize(PhotoBookViewer book)
            : base()
        {
            InitializeComponent();
            this.book = book;
            using Panel pn = new Panel();
            using Graphics g = Graphics.FromHwnd(pn.Handle);
            // Bitmap sizes are in points, and /72*25.4 gives millimetres, so 720 points shows as
            // 254. In flip mode the width is X and the ratio uses half the viewer width, one of
            // two pages side by side. Otherwise X and Y are swapped and the ratio comes from the
            // heights and DpiY. The Panel above only supplies a handle for reading the DPI.
            if (book.BookFlipMode)
            {

                SizeX.Text = Math.Round(book.photoBook.bitmapWidth / 72 * 25.4, 3).ToString();
                SizeY.Text = Math.Round(book.photoBook.bitmapHeight / 72 * 25.4, 3).ToString();
                // ratio = screen millimetres of one page / print millimetres of one page.
                ratio = book.photoBook.Width / 2 / g.DpiX * 25.4 / (book.photoBook.bitmapWidth / 72 * 25.4);
            }
            else
            {
                SizeX.Text = Math.Round(book.photoBook.bitmapHeight / 72 * 25.4, 3).ToString();
                SizeY.Text = Math.Round(book.photoBook.bitmapWidth / 72 * 25.4, 3).ToString();
                ratio = book.photoBook.Height / g.DpiY * 25.4 / (book.photoBook.bitmapHeight / 72 * 25.4);
            }
            // Bleeds are kept on photoBook in millimetres, so they are shown as stored, without
            // ratio.
            leftBleed.Text = book.photoBook.actualLeft.ToString();
            rightBleed.Text = book.photoBook.actualRight.ToString();
            upBleed.Text = book.photoBook.actualTop.ToString();
            downBleed.Text = book.photoBook.actualBottom.ToString();
            Symmetry.Checked = book.photoBook.Flag;

        }
        /// <summary>
        /// Applies the bleeds and closes. An empty box counts as 0. Any other text that does not
        /// parse makes Convert throw; the message is shown and the dialog stays open.
        /// </summary>
        private void confirm_Click(object sender, EventArgs e)
        {
            try
            {
                double up = 0;
                double down = 0;
                double left = 0;
                double right = 0;
                bool ifsymmetric = Symmetry.Checked;
                using Panel pn = new Panel();
                using Graphics g = Graphics.FromHwnd(pn.Handle);
                // An empty box gives a bleed of 0.
                if (!upBleed.Text.Trim().Equals(""))
                {
                    // mm * ratio gives screen mm, /25.4 gives inches, *DpiY gives pixels. For
                    // example, 3 mm with ratio 0.5 at 96 dpi gives about 5.67 px.
                    up = Convert.ToDouble(upBleed.Text.Trim()) * ratio / 25.4 * g.DpiY;
                }
                if (!downBleed.Text.Trim().Equals(""))
                {
                    down = Convert.ToDouble(downBleed.Text.Trim()) * ratio / 25.4 * g.DpiY;
                }
                if (!leftBleed.Text.Trim().Equals(""))
                {
                    left = Convert.ToDouble(leftBleed.Text.Trim()) * ratio / 25.4 * g.DpiY;
                }
                if (!rightBleed.Text.Trim().Equals(""))
                {
                    right = Convert.ToDouble(rightBleed.Text.Trim()) * ratio / 25.4 * g.DpiY;
                }

                // This runs only after all four boxes have parsed above, so a bad entry throws
                // before any book value changes. The millimetre values are stored here. The pixel
                // values go to the two calls below, which take the sides in different orders: up,
                // left, down, right, then left, right, up, down.
                book.photoBook.actualLeft = leftBleed.Text.Trim().Equals("") ? 0 : Convert.ToDouble(leftBleed.Text.Trim());
                book.photoBook.actualRight = rightBleed.Text.Trim().Equals("") ? 0 : Convert.ToDouble(rightBleed.Text.Trim());
                book.photoBook.actualTop= upBleed.Text.Trim().Equals("") ? 0 : Convert.ToDouble(upBleed.Text.Trim());
                book.photoBook.actualBottom = downBleed.Text.Trim().Equals("") ? 0 : Convert.ToDouble(downBleed.Text.Trim());
                book.photoBook.ChangePage( up, left, down, right, ifsymmetric);
                book.ChangeBookSize(left, right, up, down);
                this.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text);
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SizeX and SizeY are disabled, so the page size can only be read. button1 is wired to
        /// confirm_Click and button2 to cancel_Click, and the button and checkbox captions come
        /// from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SizeX = new TextBox();
            this.label2 = new Label();
            this.SizeY = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.downBleed = new TextBox();
            this.label5 = new Label();
            this.upBleed = new TextBox();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.leftBleed = new TextBox();
            this.rightBleed = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.Symmetry = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 100);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Size";
            // 
            // SizeX
            // 
            this.SizeX.Enabled = false;
            this.SizeX.Location = new Point(95, 97);
            this.SizeX.Name = "SizeX";
            this.SizeX.Size = new Size(53, 21);
            this.SizeX.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(156, 100);
            this.label2.Name = "label2";
            this.label2.Size = new Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "x";
            // 
            // SizeY
            // 
            this.SizeY.Enabled = false;
            this.SizeY.Location = new Point(175, 97);
            this.SizeY.Name = "SizeY";
            this.SizeY.Size = new Size(53, 21);
            this.SizeY.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(234, 100);
            this.label3.Name = "label3";
            this.label3.Size = new Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "mm";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(440, 145);
            this.label4.Name = "label4";
            this.label4.Size = new Size(17, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "mm";
            // 
            // downBleed
            // 
            this.downBleed.Location = new Point(203, 142);
            this.downBleed.Name = "downBleed";
            this.downBleed.Size = new Size(53, 21);
            this.downBleed.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(94, 145);
            this.label5.Name = "label5";
            this.label5.Size = new Size(17, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Up";
            // 
            // upBleed
            // 
            this.upBleed.Location = new Point(115, 142);
            this.upBleed.Name = "upBleed";
            this.upBleed.Size = new Size(50, 21);
            this.upBleed.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(22, 145);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "Bleed Size";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(347, 145);
            this.label7.Name = "label7";
            this.label7.Size = new Size(35, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "Right";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(260, 145);
            this.label8.Name = "label8";
            this.label8.Size = new Size(29, 12);
            this.label8.TabIndex = 11;
            this.label8.Text = "Left";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(170, 145);
            this.label9.Name = "label9";
            this.label9.Size = new Size(29, 12);
            this.label9.TabIndex = 12;
            this.label9.Text = "Down";
            // 
            // leftBleed
            // 
            this.leftBleed.Location = new Point(293, 142);
            this.leftBleed.Name = "leftBleed";
            this.leftBleed.Size = new Size(50, 21);
            this.leftBleed.TabIndex = 13;
            // 
            // rightBleed
            // 
            this.rightBleed.Location = new Point(386, 142);
            this.rightBleed.Name = "rightBleed";
            this.rightBleed.Size = new Size(50, 21);
            this.rightBleed.TabIndex = 14;
            // 
            // button1
            // 
            this.button1.Location = new Point(117, 252);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = Properties.Resources.OK;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.confirm_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(277, 252);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = Properties.Resources.Cancel;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.cancel_Click);
            // 
            // Symmetry
            // 
            this.Symmetry.AutoSize = true;
            this.Symmetry.Location = new Point(101, 188);
            this.Symmetry.Name = "Symmetry";
            this.Symmetry.Size = new Size(78, 16);
            this.Symmetry.TabIndex = 20;
            this.Symmetry.Text = Properties.Resources.Symmetric;
            this.Symmetry.UseVisualStyleBackColor = true;
            // 
            // WholeBookSize
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(462, 363);
            this.Controls.Add(this.Symmetry);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.rightBleed);
            this.Controls.Add(this.leftBleed);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.downBleed);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.upBleed);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.SizeY);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SizeX);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "WholeBookSize";
            this.Text = "Size";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
