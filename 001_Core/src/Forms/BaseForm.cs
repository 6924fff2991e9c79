/*
 * Base class for application windows: it ties each form to a data unit of work and logs under the
 * concrete form's type name. It also stores window placement and control values under the current
 * user's registry path. Values are keyed by the form's full type name, with control names
 * appended, and each save method writes the format its load method reads. OnLoad updates the user
 * session before Load handlers run, and OnClosed disposes the unit of work unless the form was
 * told not to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Controls;
using Core.IO;
using Core.License;
using Core.Settings;
using Core.Update;
using Core.Utilities;
using DataAccess.DAL;
using System.Reflection;

namespace Core.Forms
{
    public class BaseForm : Form
    {
        /// <summary>
        /// Static, so one logger is shared by every subclass; setLogType replaces it with one named
        /// after the calling form's type before each log call.
        /// </summary>
        protected static LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);
        protected static SprachFactory _t = new SprachFactory();

        /// <summary>
        /// Set only in a constructor; the parameterless one always creates a new UnitOfWork because
        /// the field is still null there.
        /// </summary>
        protected readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// When false, OnClosed does not dispose the unit of work, so a passed-in one outlives this
        /// form.
        /// </summary>
        protected bool _disposeUnitOfWork = true;

        public BaseForm()
        {
            if (_unitOfWork == null)
                _unitOfWork = new UnitOfWork();
        }
        public BaseForm(IUnitOfWork unitOfWork, bool disposeUnitOfWork = true)
        {
            _unitOfWork = unitOfWork;
            _disposeUnitOfWork = disposeUnitOfWork;
        }

        protected void setTimerStart()
        {
            FormFactory.SetTimerStart();
        }
        protected void getTimerEnd(string name)
        {
            FormFactory.GetTimerEnd(name);
        }

        protected void setLogType()
        {
            _log = new LogFactory(GetType().Namespace + "." + GetType().Name);
        }

        /// <summary>
        /// Each log helper renames the shared logger first, because another form may have replaced
        /// it since the last call.
        /// </summary>
        protected void logKonstruktor()
        {
            setLogType();
            _log.Info("Konstruktor");
        }

        protected void logLoad()
        {
            setLogType();
            _log.Info("Load");
        }
        protected void logClosed()
        {
            setLogType();
            _log.Info("Closed");
        }
        protected void logInfo(string msg)
        {
            setLogType();
            _log.Info(msg);
        }
        protected void logWarn(string msg)
        {
            setLogType();
            _log.Warn(msg);
        }
        protected void logError(string msg)
        {
            setLogType();
            _log.Error(msg);
        }

        /// <summary>
        /// Reads "x|y|w|h|state" as written by saveWindowPos and does nothing when no value is
        /// stored. The first number that fails to parse stops parsing, leaving it and the later
        /// fields at 0 or the working-area size.
        /// </summary>
        protected void loadWindowsPos()
        {
            var wp = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), GetType().FullName);
            if (string.IsNullOrEmpty(wp))
                return;

            var split = wp.Split('|');
            var state = split[4];

            var x = 0;
            var y = 0;
            var w = Screen.PrimaryScreen.WorkingArea.Width;
            var h = Screen.PrimaryScreen.WorkingArea.Height;

            try
            {
                x = int.Parse(split[0]);
                y = int.Parse(split[1]);
                w = int.Parse(split[2]);
                h = int.Parse(split[3]);
            }
            catch
            {
                //ignored
            }

            // Clamps to the screen: w = 2500 on a 1920-wide working area becomes 1920. A stored x
            // of 300 then moves to 0, because 300 + 1920 exceeds a 1920-wide virtual screen.
            if (x < 0) x = 0;
            if (y < 0) y = 0;
            if (w < 0) w = Screen.PrimaryScreen.WorkingArea.Width;
            if (h < 0) h = Screen.PrimaryScreen.WorkingArea.Height;
            if (w > Screen.PrimaryScreen.WorkingArea.Width) w = Screen.PrimaryScreen.WorkingArea.Width;
            if (h > Screen.PrimaryScreen.WorkingArea.Height) h = Screen.PrimaryScreen.WorkingArea.Height;
            if (x + w > SystemInformation.VirtualScreen.Width) x = SystemInformation.VirtualScreen.Width - w;
            if (y + h > Screen.PrimaryScreen.WorkingArea.Height) y = Screen.PrimaryScreen.WorkingArea.Height - h;

            Location = new Point(x, y);
            Size = new Size(w, h);
            // Any state other than Normal maximizes; Minimized is never stored, so in practice the
            // other case is Maximized.
            if (state == FormWindowState.Normal.ToString())
            {
                StartPosition = FormStartPosition.Manual;
                WindowState = FormWindowState.Normal;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                WindowState = FormWindowState.Maximized;
            }
        }

        protected void saveWindowPos()
        {
            // A minimized placement is never written, so the last normal or maximized value stays.
            if (WindowState != FormWindowState.Minimized)
            {
                var wp = Location.X + "|" + Location.Y + "|" + Size.Width + "|" + Size.Height + "|" + WindowState;
                RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), GetType().FullName, wp);
            }
        }

        /// <summary>
        /// Stores the selected index, not the text. The range check ignores an index the current
        /// list no longer has, e.g. 5 when only 3 items exist, and errors are logged rather than
        /// thrown.
        /// </summary>
        protected void loadComboboxValue(ComboBox control)
        {
            try
            {
                var text = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control));
                if (StringFactory.IsNumber(text))
                {
                    var pos = int.Parse(text);
                    if (pos > -1 && pos < control.Items.Count)
                        control.SelectedIndex = pos;
                }
            }
            catch (Exception ex)
            {
                logError(ex.ToString());
            }
        }

        protected void saveComboboxValue(ComboBox control)
        {
            // With nothing selected, the previously stored index stays.
            if (control.SelectedIndex != -1)
            {
                RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control), control.SelectedIndex.ToString());
            }
        }

        protected void loadDateTimePickerValue(PrimeDateTimePicker control)
        {
            try
            {
                // A missing value defaults to the current time; the value is written with ToString
                // and read with DateTime.Parse, and a parse error is logged and leaves the picker
                // unchanged.
                var text = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control), DateTime.Now.ToString());
                var datum = DateTime.Parse(text);
                control.Value = datum;
            }
            catch (Exception ex)
            {
                logError(ex.ToString());
            }
        }

        protected void saveDateTimePickerValue(PrimeDateTimePicker control)
        {
            RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control), control.Value.ToString());
        }

        protected void loadCheckBoxValue(CheckBox control, bool standard = false)
        {
            try
            {
                // standard is used when no value is stored; text that is not a bool leaves the box
                // unchanged.
                var text = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control), standard.ToString());
                if (StringFactory.IsBool(text))
                {
                    var check = bool.Parse(text);
                    control.Checked = check;
                }
            }
            catch (Exception ex)
            {
                logError(ex.ToString());
            }
        }

        protected void saveCheckBoxValue(CheckBox control)
        {
            RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), getControlFullPath(control), control.Checked.ToString());
        }

        protected void saveInstallDirToReg()
        {
            RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), @"InstallDir", Application.StartupPath);
        }

        /// <summary>
        /// Form type full name plus control name, so controls with equal names in different forms
        /// keep separate values.
        /// </summary>
        protected string getControlFullPath(Control control)
        {
            return GetType().FullName + "." + control.Name;
        }

        /// <summary>
        /// Empty hooks that derived forms override; callers may rely on them doing nothing here.
        /// </summary>
        public virtual void RefreshView()
        {

        }

        public virtual void MinimizeToNotifyIcon()
        {

        }

        /// <summary>
        /// Runs the startup prompts in this order: demo and expiry notices, initial wizard, update
        /// check, share prompt.
        /// </summary>
        protected void mainFormShown()
        {
            LicenseFactory.ShowDemoForm();
            LicenseFactory.ShowExpireForm();

            SettingsFactory.ShowInitialWizard(false);
            UpdateFactory.ShowUpdate(true, false, false);
            WebClient.ShowFacebookShare(false);
        }

        #region Events

        /// <summary>
        /// The session is updated before base.OnLoad raises Load; an exception from a Load handler
        /// is logged and swallowed, so the form still opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _unitOfWork.UpdateUserSession(this, null);

            try
            {
                base.OnLoad(e);
            }
            catch (Exception ex)
            {
                logError("Error base.OnLoad: " + ex);
            }
        }

        /// <summary>
        /// Shown is raised after Load has finished, as Windows does; Mono raises it as soon as a
        /// Load handler makes the form visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            BeginInvoke(new Action(() => base.OnShown(e)));
        }

        /// <summary>
        /// Disposed before base.OnClosed raises Closed, so Closed handlers of an owning form must
        /// not use the unit of work.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // jede Form dispost seine UnitOfWork
            if (_disposeUnitOfWork)
            {
                _unitOfWork.Dispose();
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Only for owned forms: minimizing makes this form and its owner invisible through
        /// Opacity, and the normal or maximized state makes both visible again.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (Owner != null)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    Opacity = 0;
                    Owner.Opacity = 0;
                }

                if (WindowState == FormWindowState.Maximized)
                {
                    Opacity = 100;
                    Owner.Opacity = 100;
                }

                if (WindowState == FormWindowState.Normal)
                {
                    Opacity = 100;
                    Owner.Opacity = 100;
                }
            }

            base.OnResize(e);
        }
        #endregion

        /// <summary>
        /// Follows ActiveControl down through nested container controls and returns true at the
        /// first level whose active control has exactly the given type, so derived types do not
        /// match. For example, a form whose active UserControl holds a focused TextBox matches
        /// typeof(TextBox) on the second level.
        /// </summary>
        protected bool isSenderActiveControl(object sender, Type control)
        {
            var cc = sender as ContainerControl;
            if (cc?.ActiveControl != null)
            {
                if (cc.ActiveControl.GetType() == control)
                    return true;

                return isSenderActiveControl(cc.ActiveControl, control);
            }
            return false;
        }
    }
}
