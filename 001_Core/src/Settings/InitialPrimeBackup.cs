/*
 * Seeds the backup configuration tables with default rows, but only when all six tables are still
 * empty. InitSettings casts the unit of work's context to PrimeBackupModel and stores it in a
 * static field. It then runs the seeding and afterwards hands over to the base initialization.
 * Seeding saves twice: first the directory rows, so the database assigns their OIDs, then the
 * exclusions and the four kinds of dependent rows that point at one of those directories.
 */
using System.Data.Entity.Migrations;
using System.Linq;
using DataAccess;
using DataAccess.DAL;
using DataAccess.Models;

namespace Core.Settings
{
    public class InitialPrimeBackup : InitialSettingsFactory
    {
        /// <summary>
        /// Static, so it is shared by all instances and set only in InitSettings; _initBackupDaten
        /// relies on InitSettings having assigned it first.
        /// </summary>
        private static PrimeBackupModel _context;

        public InitialPrimeBackup(IUnitOfWork unitOfWork) : base(unitOfWork) { _unitOfWork = unitOfWork; }

        public override void InitSettings()
        {
            // The cast throws InvalidCastException if the unit of work holds a different context
            // type.
            _context = (PrimeBackupModel) _unitOfWork.Context;
            _initBackupDaten();

            // Base initialization runs only after the backup rows have been seeded and saved.
            base.InitSettings();
        }


        private void _initBackupDaten()
        {
            // If any one of the six tables already has a row, nothing is added at all, so a partly
            // filled database is left exactly as it is.
            if (!_context.Verzeichnis.Any()
                && !_context.BackupExclude.Any()
                && !_context.BackupDir.Any()
                && !_context.BackupFile.Any()
                && !_context.BackupDirRec.Any()
                && !_context.BackupFileMask.Any())
            {

                // AddOrUpdate matches on FromDir, so a row with the same source path is updated
                // instead of being inserted a second time.
                _context.Verzeichnis.AddOrUpdate(p => p.FromDir, new[]
                {
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Users\demouser\AppData\Roaming",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup",
                    },
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Users\demouser\Documents",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup"
                    },
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Users\All Users",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup"
                    },
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Users\All Users\AppData\Roaming",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup"
                    },
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Program Files (x86)",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup"
                    },
                    new Verzeichnis()
                    {
                        FromDir = @"C:\Program Files",
                        ToDir = @"D:\Download\_[temp]_\PrimeBackup"
                    },
                });

                // Saving here lets the database assign the OIDs before defOid is read on the next
                // line.
                _unitOfWork.Save();

                // First() has no ordering, so the directory chosen is whichever row the query
                // returns first; every dependent row below references this single directory.
                var defOid = _context.Verzeichnis.First().OID;

                // Exclusion entries carry no directory reference; they are matched only on
                // ExcludeName.
                _context.BackupExclude.AddOrUpdate(p => p.ExcludeName, new[]
                {
                    new BackupExclude()
                    {
                        ExcludeName = "_old",
                    },
                    new BackupExclude()
                    {
                        ExcludeName = "_archiv"
                    }
                });

                _context.BackupDir.AddOrUpdate(p => p.FromDir, new[]
                {
                    new BackupDir()
                    {
                        FromDir = "asdfd",
                        Verzeichnis_OID = defOid
                    }
                });

                _context.BackupFile.AddOrUpdate(p => p.FromFile, new[]
                {
                    new BackupFile()
                    {
                        FromFile = "asdfd",
                        Verzeichnis_OID = defOid
                    }
                });

                _context.BackupDirRec.AddOrUpdate(p => p.FromDir, new[]
                {
                    new BackupDirRec()
                    {
                        FromDir = "asdfd",
                        Verzeichnis_OID = defOid
                    }
                });

                _context.BackupFileMask.AddOrUpdate(p => p.FromFileMask, new[]
                {
                    new BackupFileMask()
                    {
                        FromFileMask = @"D:\Download\_[temp]_\*.pdf",
                        Verzeichnis_OID = defOid
                    }
                });

                // This second save writes the exclusions and the four dependent rows in one call.
                _unitOfWork.Save();
            }
        }
    }
}
