using System.Collections.Generic;
using System.Linq;
using DRANEREL.Application.Web;
using DRANEREL.DataAccess.Base;
using DRANEREL.Workflow.Entity;
using WorkflowEntity = DRANEREL.Workflow.Entity.Workflow;

namespace DRANEREL.Application.Workflow.Service
{
    /// <summary>
    /// A user's place in a workflow: the step the user is on is kept in the WdmsCache under the
    /// user's e-mail address, and the steps are the workflow's UserWorkflowDefinitions by step
    /// number.
    /// </summary>
    public class WorkflowCustom
    {
        private readonly WdmsCache _cache = WdmsCache.GetCacheManager();
        private readonly DranerelRepository<UserWorkflowDefinition> _stepRepository = new DranerelRepository<UserWorkflowDefinition>();
        private readonly DranerelRepository<WorkflowEntity> _workflowRepository = new DranerelRepository<WorkflowEntity>();
        private readonly string _cacheKey;
        private UserWorkflowDefinition _currentStep;

        public WorkflowCustom(string emailAddress)
        {
            _cacheKey = CacheKey(emailAddress);
            _currentStep = _cache.Get<UserWorkflowDefinition>(_cacheKey);
        }

        public bool IsWorkflowCached
        {
            get { return _currentStep != null; }
        }

        /// <summary>
        /// The page name of the current step's link, without folders or query: "~/Wells/Edit.aspx?x=1"
        /// gives "Edit.aspx".
        /// </summary>
        public string CurrentWorkflowPage
        {
            get { return _currentStep.UserWorkflowStepLink.Split('?')[0].Split('/').Last(); }
        }

        /// <summary>
        /// Makes the given step current and returns its link; First throws when the workflow has no
        /// such step.
        /// </summary>
        public string GetStepUrl(int step)
        {
            return MoveTo(Steps().First(s => s.UserWorkflowStep == step));
        }

        /// <summary>
        /// Moves to the next step by number; past the last step it returns the workflow's ending URL.
        /// </summary>
        public string GetNextStepUrl()
        {
            var next = Steps().Where(s => s.UserWorkflowStep > _currentStep.UserWorkflowStep).OrderBy(s => s.UserWorkflowStep).FirstOrDefault();
            return next != null ? MoveTo(next) : _workflowRepository.FindById(_currentStep.WorkflowID).WorkflowEndingUrl;
        }

        /// <summary>
        /// Moves to the previous step by number; before the first step it returns the workflow's
        /// starting URL.
        /// </summary>
        public string GetPreviousStepUrl()
        {
            var previous = Steps().Where(s => s.UserWorkflowStep < _currentStep.UserWorkflowStep).OrderByDescending(s => s.UserWorkflowStep).FirstOrDefault();
            return previous != null ? MoveTo(previous) : _workflowRepository.FindById(_currentStep.WorkflowID).WorkflowStartingUrl;
        }

        public void EmptyWorkflowCache(string emailAddress)
        {
            _cache.Remove(CacheKey(emailAddress));
        }

        private IEnumerable<UserWorkflowDefinition> Steps()
        {
            var workflowID = _currentStep.WorkflowID;
            return _stepRepository.FindAllByPredicate(s => s.WorkflowID == workflowID && !s.Deleted);
        }

        private string MoveTo(UserWorkflowDefinition step)
        {
            _currentStep = step;
            _cache.Set(_cacheKey, step);
            return step.UserWorkflowStepLink;
        }

        private static string CacheKey(string emailAddress)
        {
            return "Workflow_" + emailAddress;
        }
    }
}
