/*
 * Wraps log4net behind one static logger shared by every LogFactory object. The first constructor
 * configures the root with a size-rolling file appender and a memory appender. Each constructor
 * then replaces the shared logger, so all objects log under the most recently requested name. When
 * Application.ProductName matches the value tested in the constructors, nothing is configured, and
 * the level methods do nothing except Debug's console output.
 */
using System;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Appender;
using log4net.Layout;
using System.Windows.Forms;
using log4net.Core;

namespace Core.Utilities
{
    public class LogFactory
    {
        /// <summary>
        /// Stays null until a constructor has configured log4net. Every level method checks it
        /// before use.
        /// </summary>
        private static volatile ILog _instance;
        public LogFactory(Type type)
        {
            // Returning here skips both configuration and assignment, leaving the shared logger as
            // it was.
            if (Application.ProductName == "SeldeRen")
            {
                return;
            }
            if (_instance == null)
            {
                _config();
            }
            _instance = LogManager.GetLogger(type);
        }
        public LogFactory(string logger)
        {
            if (Application.ProductName == "SeldeRen")
            {
                return;
            }
            if (_instance == null)
            {
                _config();
            }
            _instance = LogManager.GetLogger(logger);
        }

        public void Debug(string msg)
        {
            if (_instance != null)
            {
                _instance.Debug(msg);
            }
            // The console write happens even without a logger. The root level set in _config is
            // Info, so Debug events reach no appender unless a logger has its own lower level.
            Console.WriteLine(msg);
        }

        public void Debug(string msg, Exception ex)
        {
            if (_instance != null)
            {
                _instance.Debug(msg, ex);
            }
            // Throws if ex is null, because its message is read.
            Console.WriteLine(msg + " - " + ex.Message);
        }

        public void Error(string msg)
        {
            if (_instance != null)
            {
                _instance.Error(msg);
            }
        }

        public void Error(string msg, Exception ex)
        {
            if (_instance != null)
            {
                _instance.Error(msg, ex);
            }
        }

        public void Fatal(string msg)
        {
            if (_instance != null)
            {
                _instance.Fatal(msg);
            }
        }

        public void Fatal(string msg, Exception ex)
        {
            if (_instance != null)
            {
                _instance.Fatal(msg, ex);
            }
        }

        public void Info(string msg)
        {
            if (_instance != null)
            {
                _instance.Info(msg);
            }
        }

        public void Info(string msg, Exception ex)
        {
            if (_instance != null)
            {
                _instance.Info(msg, ex);
            }
        }

        public void Warn(string msg)
        {
            if (_instance != null)
            {
                _instance.Warn(msg);
            }
        }

        public void Warn(string msg, Exception ex)
        {
            if (_instance != null)
            {
                _instance.Warn(msg, ex);
            }
        }

        /// <summary>
        /// Lists the names of open forms, for example " =&gt;MainForm=&gt;Dialog", with a leading
        /// space.
        /// </summary>
        public static string GetOpenForms()
        {
            var retval = " ";
            foreach (Form item in Application.OpenForms)
            {
                retval += "=>" + item.Name;
            }
            return retval;
        }

        /// <summary>
        /// Each layout and appender needs ActivateOptions after its properties are set and before
        /// use. Log.txt is relative to the working directory. It rolls at 2 MB and keeps five
        /// backups, while the active file keeps its name. Events are also held in memory by the
        /// memory appender.
        /// </summary>
        private void _config()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%-23date{dd.MM.yyyy HH:mm:ss} %-8level %logger - %message%newline";
            var ende = "======================================================================================================" + Environment.NewLine;
            patternLayout.Header = string.Format("Application {0} Version {1} by Contoso{2}{3}", Application.ProductName, Application.ProductVersion, Environment.NewLine, ende);
            patternLayout.Footer = string.Format("{0}", ende);
            patternLayout.ActivateOptions();

            RollingFileAppender roller = new RollingFileAppender();
            roller.AppendToFile = true;
            roller.File = "Log.txt";
            roller.Layout = patternLayout;
            roller.MaxSizeRollBackups = 5;
            roller.MaximumFileSize = "2MB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);


            MemoryAppender memory = new MemoryAppender();
            memory.ActivateOptions();
            hierarchy.Root.AddAppender(memory);

            hierarchy.Root.Level = Level.Info;
            hierarchy.Configured = true;
        }
    }
}
