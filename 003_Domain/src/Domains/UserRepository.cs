/*
 * Limits user lists to the login's own group and guards updates of users. Every list method,
 * tracked or not, returns the same list from the LoginFactory built on this unit of work. Update
 * copies the e-mail address into the user name and blocks self-deactivation before saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Forms;
using Core.Login;
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class UserRepository : Repository<User>
    {
        private readonly LoginFactory _loginFactory;

        public UserRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
            _loginFactory = new LoginFactory(_unitOfWork);
        }

        public override List<User> GetAll()
        {
            return _loginFactory.GetUserFromOwnGroup();
        }
       
        public override List<User> GetAllReadOnly()
        {
            return _loginFactory.GetUserFromOwnGroup();
        }

        public override List<User> GetLocalAll()
        {
            return _loginFactory.GetUserFromOwnGroup();
        }


        public override object GetListView()
        {
            return _loginFactory.GetUserFromOwnGroup();
        }

        public override object GetLocalListView()
        {
            return _loginFactory.GetUserFromOwnGroup();
        }

        public override void Update(User entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(typeof(User).Name);
            }

            // The user name always follows the e-mail address, so changing the e-mail also changes
            // the user name.
            entity.Username = entity.Email;

            // Deactivating one's own account is undone and reported in a message box, but the rest
            // of the changes to the entity are still saved.
            if (entity.DeaktiviertKunde && _loginFactory.IsUserEmail(entity.Email))
            {
                entity.DeaktiviertKunde = false;
                PrimeMsgBox.Show("Sie können den eigenen Benutzer nicht deaktivieren.", "Benutzer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            base.Update(entity);
        }
    }
}
