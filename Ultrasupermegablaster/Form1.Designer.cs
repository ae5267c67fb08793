namespace Ultrasupermegablaster
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tmr_Bullet = new System.Windows.Forms.Timer(components);
            tmr_Enemy = new System.Windows.Forms.Timer(components);
            tmr_Bewegung = new System.Windows.Forms.Timer(components);
            tmr_spawnItem = new System.Windows.Forms.Timer(components);
            tmr_ItemDuration = new System.Windows.Forms.Timer(components);
            tmr_Countdown = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // tmr_Bullet
            // 
            tmr_Bullet.Interval = 25;
            tmr_Bullet.Tick += tmr_Bullet_Tick;
            // 
            // tmr_Enemy
            // 
            tmr_Enemy.Tick += tmr_Enemy_Tick;
            // 
            // tmr_Bewegung
            // 
            tmr_Bewegung.Interval = 20;
            tmr_Bewegung.Tick += tmr_Bewegung_Tick;
            // 
            // tmr_spawnItem
            // 
            tmr_spawnItem.Interval = 1000;
            tmr_spawnItem.Tick += tmr_SpawnItem_Tick;
            // 
            // tmr_ItemDuration
            // 
            tmr_ItemDuration.Interval = 1000;
            tmr_ItemDuration.Tick += tmr_ItemDuration_Tick;
            // 
            // tmr_Countdown
            // 
            tmr_Countdown.Interval = 1000;
            tmr_Countdown.Tick += tmr_Countdown_Tick;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1013, 553);
            Name = "Form1";
            Text = "Form1";
            KeyDown += Form1_KeyDown;
            KeyUp += Form1_KeyUp;
            ResumeLayout(false);
        }

        #endregion
    }
}
