/*
 * Reads and writes Verzeichnis records through the context of the given unit of work, which it
 * also keeps.
 */
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class VerzeichnisRepository : Repository<Verzeichnis>
    {
        public VerzeichnisRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
