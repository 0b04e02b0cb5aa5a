/*
 * Provides a shared default contact and the contacts that belong to a user, both through one
 * repository held by the service instance. The default contact is created and saved only when the
 * lookup finds nothing, so later calls load the stored record.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;
using General.Utilities;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Messaging.Entity;
using DRANEREL.Organization.Entity;
using LinqKit;

namespace ValvaVik.Server.Custom
{
    public class ContactService
    {
        private readonly IEntityRepository<Contact> _contactRepository = new DranerelRepository<Contact>();

        /// <summary>
        /// Returns the stored contact with ID Guid.Empty, or builds one with fixed placeholder
        /// values under that ID, saves it and returns it.
        /// </summary>
        public Contact GetDefaultContact()
        {
            Contact contact = _contactRepository.FindById(Guid.Empty);
            if (contact != null)
            {
                return contact;
            }
            contact = new DranerelFactory<Contact>().Create();
            contact.ContactID = Guid.Empty;
            contact.FirstName = "Default";
            contact.LastName = "Contact";
            contact.StateProv = "00";
            contact.Title = "Default";
            contact.AddressLine1 = "Default";
            contact.City = "Default";
            contact.Company = "Default";
            contact.DisplayName = "Blank";
            contact.EmailAddress = "Blank";
            contact.ContactFlags = 0;
            _contactRepository.Save(contact);

            return contact;
        }

        /// <summary>
        /// LinqKit's And joins two conditions: a contact is returned only if its UserID matches the
        /// user's and its linked User has the same CompanyID.
        /// </summary>
        public IEnumerable<Contact> GetContactsForUser(User user)
        {
            Expression<Func<Contact, bool>> whereClause = c => c.UserID == user.UserID;
            whereClause = whereClause.And(c => c.User.CompanyID == user.CompanyID);
            
           return _contactRepository.FindAllByPredicate(whereClause);
        }
    }
}
