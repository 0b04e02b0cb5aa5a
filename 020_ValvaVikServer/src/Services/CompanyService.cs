/*
 * Reads and creates records scoped to one company through new repositories. Static helpers list a
 * company's projects, save a default project and look it up again by the name "Default". An
 * instance method lists the company's users through a repository kept in a field.
 * GetDefaultProject finds what CreateDefaultProject saved only while both use the same name
 * string.
 */
using System;
using System.Collections.Generic;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Project.Entity;

namespace ValvaVik.Server.Services
{
    public class CompanyService
    {
        public static IEnumerable<Project> GetCompanyProjects(Guid companyID)
        {
            IEntityRepository<Project> companyProjectRepository = new DranerelRepository<Project>();

            return companyProjectRepository.FindAllByPredicate(p => p.CompanyID == companyID);
        }

        /// <summary>
        /// Unlike the static helpers, which build a repository on each call, user lookups share
        /// this one repository for the life of the service instance.
        /// </summary>
        private readonly IEntityRepository<User> _userRepository = new DranerelRepository<User>();

        public IEnumerable<User> GetCompanyUsers(Guid companyID)
        {
            return _userRepository.FindAllByPredicate(u => u.CompanyID == companyID);
        }


        public static void CreateDefaultProject(Company company)
        {
            IEntityFactory<Project> factory = new DranerelFactory<Project>();
            Project newProject = factory.Create();
            newProject.CompanyID = company.CompanyID;
            newProject.Description = "Default Project";
            newProject.Name = "Default";
            // Guid.Empty leaves the default project tied to no user.
            newProject.UserID = Guid.Empty;

            IEntityRepository<Project> repository = new DranerelRepository<Project>();
            repository.Save(newProject);
        }

        public static Project GetDefaultProject(Guid companyId)
        {
            IEntityRepository<Project> repository = new DranerelRepository<Project>();

            return repository.FindByPredicate(p => p.CompanyID == companyId && p.Name == "Default");
        }
    }
}
