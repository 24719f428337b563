/*
 * Saves the bound Scene's current OpenGL viewport to an image file that the user picks in a save
 * dialog. BindParams must be called first to set the Scene and its MainCS stack. The chosen file
 * extension selects the image format, the scene is repainted, and the viewport is then written. A
 * written file gives OK, while a dismissed dialog or a failed write gives Cancel. The command is
 * marked Ignore for undo.
 */
using System;
using GRV11;
using System.IO;
using System.Windows.Forms;
using Temper.Controller;
using System.Drawing.Imaging;

namespace Temper.Commands
{
    public class ConcreteCommandCaptureImage : CommandWithCheckerForIgnore
    {
        Scene receiver;

        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute && receiver != null;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get
            {
                return EUnExecuteType.Ignore;
            }
        }

        protected override CommandResult ExecuteBody()
        {
            using SaveFileDialog sd = new SaveFileDialog();
            // The suggested file name is built from the current local time in year-month-day
            // hour-minute-second form.
            sd.FileName = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
            sd.AddExtension = true;
            sd.DefaultExt = "*.png";
            sd.Filter = "*.png |*.png|*.jpg |*.jpg|*.bmp |*.bmp|*.gif |*.gif";
            sd.OverwritePrompt = true;
            if (sd.ShowDialog() == DialogResult.OK)
            {
                // Png is the fallback, so an extension outside the four listed ones, such as
                // ".tiff", still produces a PNG image.
                ImageFormat imgform = ImageFormat.Png;
                if (Path.GetExtension(sd.FileName).ToLowerInvariant() == ".png")
                    imgform = ImageFormat.Png;
                else if (Path.GetExtension(sd.FileName).ToLowerInvariant() == ".jpg")
                    imgform = ImageFormat.Jpeg;
                else if (Path.GetExtension(sd.FileName).ToLowerInvariant() == ".bmp")
                    imgform = ImageFormat.Bmp;
                else if (Path.GetExtension(sd.FileName).ToLowerInvariant() == ".gif")
                    imgform = ImageFormat.Gif;

                // The scene is repainted just before the viewport is read, so the capture shows
                // its current drawing.
                receiver.CallRepaint(true);
                if (GRSupport.SupportWriteViewportToImageFile(receiver.OpenGL.grControl.GetGR(), sd.FileName, imgform))
                {
                    return new CommandResult(CommandResultEnum.OK, "CaptureImage");
                }
            }
            // This line is reached both when the dialog is dismissed and when the write helper
            // returns false, so the result does not tell these two cases apart.
            return new CommandResult(CommandResultEnum.Cancel, "CaptureImage");

        }

        #endregion

        #region Command Constructor arguments

        public void BindParams(Scene receiver)
        {
            if (receiver == null)
            { throw new ArgumentNullException("receiver"); }
            this.receiver = receiver;
            // Stack инициализируется Scene.MainCS
            Stack = receiver.MainCS;
        }

        #endregion


    }
}
