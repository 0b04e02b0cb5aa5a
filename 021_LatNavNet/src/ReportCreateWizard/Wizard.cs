using System;
using System.Collections.Generic;
using System.Linq;
using LinqKit;

namespace LatNavNet.ReportCreateWizard
{
    public class Wizard
    {
        private int _stepIndex;
        private readonly FormBase _form;
        public bool ShouldEnableBackButton()
        {
            return _stepIndex > 0;
        }

        public bool ShouldEnableNextButton()
        {
            return _stepIndex < _steps.Count - 1;
        }

        #region Properties & Constructors

        private readonly List<IWizardStep> _steps = new List<IWizardStep>();

        public Wizard(FormBase form)
        {
            _form = form;
        }

        public IEnumerable<IWizardStep> Steps
        {
            // Returns a copy, so callers cannot change the step list.
            get { return _steps.ToList(); }
        }

        public void AddStep(IWizardStep step)
        {
            _steps.Add(step);
        }

        #endregion

        #region Step Navigation

        public void MoveFirst()
        {
            // Assumes at least one step has been added.
            _stepIndex = 0;
            ShowPanel();
        }

        public void MoveBack()
        {
            // Skips steps marked ShouldSkip, but stops at index 0 even if that step is marked to
            // skip.
            do
            {
                _steps[_stepIndex].OnMoveBack();
                _stepIndex = Math.Max(MinStepIndex, _stepIndex - 1);
            } while (_steps[_stepIndex].ShouldSkip && _stepIndex > MinStepIndex);
            ShowPanel();
        }

        public void MoveNext()
        {
            if (!_steps[_stepIndex].CanMoveNext())
                return;

            // Each pass calls OnMoveNext on the step being left, so every skipped step also gets
            // OnMoveNext. The index is clamped, so at the last step it stays put and the loop
            // ends.
            do
            {
                _steps[_stepIndex].OnMoveNext();
                _stepIndex = Math.Min(MaxStepIndex, _stepIndex + 1);
            } while (_steps[_stepIndex].ShouldSkip && _stepIndex < MaxStepIndex);
            ShowPanel();
        }

        public int MaxStepIndex
        {
            get { return _steps.Count - 1; }
        }

        public int MinStepIndex
        {
            get { return 0; }
        }

        #endregion

        #region Panel

        private void ShowPanel()
        {
            // Hides every step control placed directly on the form, so only the current one shows.
            _form.Controls.OfType<IWizardStep>().ForEach(ws =>
            {
                ws.UserControl.Visible = false;
            });
            _steps[_stepIndex].OnShow();
            _steps[_stepIndex].UserControl.Visible = true;
            _steps[_stepIndex].OnAfterShow();
        }
        #endregion

    }
}
