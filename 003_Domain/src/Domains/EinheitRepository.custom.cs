/*
 * Supplies units for dropdowns and blocks deletion of units that quote or invoice items still use.
 * It adds units by name, either on demand or on import, and pairs units that share a name.
 * IsReferenced queries item repositories built on the same unit of work. The two add methods write
 * in different ways and match names differently.
 */
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using System.Collections.Generic;
using System.Linq;
using Core.Utilities;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;
using System;
using AutoMapper.QueryableExtensions;

namespace Domain.Domains
{
	public partial class EinheitRepository
	{
        public List<EinheitDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ProjectTo<EinheitDTO>().ToList();
        }

        public override bool IsReferenced(Einheit entity, out string error)
        {
            bool retVal = false;
            // This default message is returned even when nothing references the unit. Each match
            // below overwrites it, so when both quote and invoice items use the unit, the invoice
            // message wins.
            error = "Sie können diese Einheit nicht löschen, diese wird noch in einer Offerte oder Rechnung verwendet. Löschen Sie die entsprechende Offerte oder Rechnung um diese Einheit zu löschen.";
            var repo1 = new OffertArtikelRepository(_unitOfWork);
            // Both checks always run, and a match in either one alone makes the result true.
            if (repo1.Any(e => e.Einheit_OID == entity.OID))
            {
                retVal = true;
                error = "Sie können diese Einheit nicht löschen, diese wird noch in einer Offerte verwendet. Löschen Sie die entsprechende Offerte um diese Einheit zu löschen.";
            }
            var repo2 = new RechnungArtikelRepository(_unitOfWork);
            if (repo2.Any(e => e.Einheit_OID == entity.OID))
            {
                retVal = true;
                error = "Sie können diese Einheit nicht löschen, diese wird noch in einer Rechnung verwendet. Löschen Sie die entsprechende Rechnung um diese Einheit zu löschen.";
            }
            return retVal;
        }

        public Einheit InsertOrGetEinheit(string einheit)
        {
            // Names are compared exactly here, unlike in ImportIfNotExist, so "Stk." and "Stk"
            // count as different units.
            if (!Any(e => e.Name == einheit))
            {
                Einheit newEinheit = Create();
                newEinheit.Name = einheit;
                newEinheit.Beschreibung = einheit;
                // The new unit is written at once by a SQL command from GetSqlInsert, not through
                // Insert.
                _unitOfWork.ExecuteSqlCommand(GetSqlInsert(newEinheit), true);
                return newEinheit;
            }
            else
            {
                return GetFirst(e => e.Name == einheit);
            }
        }

        public bool ImportIfNotExist(string data)
        {
            // Names match while ignoring surrounding spaces, letter case and periods, so " Stk."
            // matches an existing "stk". The method returns true only when it inserted a new unit.
            var modelObject = this.GetFirst(o => o.Name.Trim().ToLower().Replace(".", "") == data.Trim().ToLower().Replace(".", ""));
            if (modelObject is null)
            {
                modelObject = Create();
                modelObject.Name = data.Trim();
                modelObject.Beschreibung = data.Trim();
                Insert(modelObject);
                return true;
            }
            return false;
        }

        public override string GetSqlDeleteAll(List<string> where = null)
        {
            return "";
        }

        public void GetDuplicateData(out List<System.Guid> oldOID, out List<System.Guid> newOID)
        {
            oldOID = new List<System.Guid>();
            newOID = new List<System.Guid>();
            // Grouping uses the exact Name, so names that differ only by case or periods are not
            // paired. In each group the oldest DateModified goes into oldOID once for every later
            // record.
            foreach (var group in GetAllReadOnly().GroupBy(i => i.Name).Where(x => x.Count() > 1))
            {
                var doubletten = group.OrderBy(i => i.DateModified);
                foreach (var d in doubletten)
                {
                    if (doubletten.ElementAt(0).OID != d.OID)
                    {
                        oldOID.Add(doubletten.ElementAt(0).OID);
                        newOID.Add(d.OID);
                    }
                }
            }
        }
    }
}
