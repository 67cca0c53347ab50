/*
 * Runs an asynchronous operation on the thread pool and reports its progress both to an optional
 * UserControl_Progress and to ProgressChanged subscribers. RunTaskAsync either runs the function
 * directly and logs failures, or opens a modal Form_Progress, creates UC_Progress and starts the
 * function from the form's Shown event. StartTask routes every outcome through FinalTask, which
 * turns cancellation and faults into failed results and updates the form. RunActionTasks executes
 * a list of titled steps in order, adding one to ProgressValue for each successful step, out of
 * MaximumProgress. AssignSmallProgressChanged nests one instance's progress in a parent as a
 * fraction of a step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlLibrary2015.Forms;
using System.Runtime.InteropServices;
using ControlLibrary2015.UserControls;

namespace ControlLibrary2015
{
    public delegate void TaskProgressEventHandler(object sender, TaskProgressEventArgs e);

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ControlLibrary2015.TaskProgress")]
    [Guid("8d403183-5467-4b2d-82a3-a4c95d3b76f3")]
    public class TaskProgress
    {
        /// <summary>
        /// When false, no progress window is opened and every AddUCProgress call does nothing.
        /// </summary>
        public bool ShowProgress { get; set; } = true;
        /// <summary>
        /// Counts completed steps; the bar and the events show this count plus any fractional
        /// progress of the current step.
        /// </summary>
        public float ProgressValue { get; set; } = 0;
        public bool CloseWhenFinished { get; set; } = true;

        public event TaskProgressEventHandler ProgressChanged = null;
        public int MaximumProgress { get; set; } = 100;

        private UserControl_Progress _ucProgress = null;

        public UserControl_Progress UC_Progress
        {
            get
            {
                return _ucProgress;
            }
            set
            {
                _ucProgress = value;
            }
        }

        /// <summary>
        /// Updates the progress control only when not running on .NET Core, then raises
        /// ProgressChanged with the current count plus smallProgressValue. A default logColor means
        /// the green success colour is used.
        /// </summary>
        public void OnProgressChanged(TaskResult tResult, float smallProgressValue = 0, Color logColor = new Color(), object extraData = null)
        {
            if (!Functions.IsNetCore())
            {
                ReportUCProgress(tResult, smallProgressValue, logColor);
            }
            ProgressChanged?.Invoke(this, new TaskProgressEventArgs(tResult) { ProgressValue = this.ProgressValue + smallProgressValue });
        }

        /// <summary>
        /// Progresul acestui task se afiseaza in fereastra parintelui, ca pas partial al acestuia.
        /// </summary>
        public void AssignSmallProgressChanged(TaskProgress parent)
        {
            // The child's own window is suppressed. Each child event value is divided by the
            // child's MaximumProgress and added to the parent's current count. Example: a child
            // with maximum 4 reporting 2 sends 0.5, so a parent at step 3 shows 3.5.
            if (parent == null) return;
            ShowProgress = false;
            ProgressChanged += (s, e) => parent.OnProgressChanged(e.Status, e.ProgressValue / MaximumProgress);
        }

        public void AddUCProgress(System.Action action)
        {
            if (!ShowProgress)
            {
                return;
            }
            AddUCProgressInternal(action);
        }

        private void AddUCProgressInternal(System.Action action)
        {            
            // Does nothing while no progress control exists.
            UC_Progress?.AddProgress(() =>
            {
                action();
                return;
            });
        }

        /// <summary>
        /// A failure turns both labels red, appends the message in red and shows the control's
        /// buttons, without moving the bar. A success sets the bar and appends the message in
        /// trueColor, or in ForestGreen when no colour was given.
        /// </summary>
        private void ReportUCProgress(TaskResult tResult, float smallProgressValue = 0, Color trueColor = new Color())
        {
            UC_Progress?.AddProgress(() => {

                if (!tResult.Success)
                {
                    UC_Progress.lbl_Info_1.Text = tResult.Message;
                    UC_Progress.lbl_Info_1.ForeColor = Color.Red;
                    UC_Progress.lbl_Info_Title.ForeColor = Color.Red;

                    if (!Functions.IsNullOrEmpty(tResult.Message))
                        Functions.AppendText(UC_Progress.txt_Progress,
                            tResult.Message + Environment.NewLine, Color.Red);

                    UC_Progress.ShowButtons();
                    return;
                }
                // daca nu e eroare             
                UC_Progress.progressBarEx1.Maximum = this.MaximumProgress;

                UC_Progress.progressBarEx1.Value = this.ProgressValue + smallProgressValue;

                if (!Functions.IsNullOrEmpty(tResult.Message))
                    Functions.AppendText(UC_Progress.txt_Progress, tResult.Message + Environment.NewLine,
                        (trueColor != new Color()) ? trueColor : Color.ForestGreen);
            });
        }

        /// <summary>        
        /// Deschide un formular nou cu user control-ul de afisare progress
        /// si ruleaza functia data ca parametru
        /// </summary>
        public async Task<TaskResult> RunTaskAsync(Func<Task<TaskResult>> func, string progressTitle, CancellationTokenSource cts = null)
        {
            TaskResult tResult = new TaskResult();
            tResult.Success = true;

            if (ShowProgress == false)
            {
                // ruleaza fara ui progress
                tResult = await StartTask(func, cts); // start task-ul

                // With no window to show it, a failure message is appended to
                // ControlLibrary2015.log.
                if (!tResult.Success)
                    await Functions.AddToLogAsync("ControlLibrary2015.log", tResult.Message);

                return tResult;
            }
            else
             {
                tResult.Success = true;
                Form_Progress frmProgress = new Form_Progress();
                frmProgress.Text = progressTitle;

                // se creaza ucControl_Progress
                this.UC_Progress = new UserControl_Progress();
                // The control receives the same token source that StartTask passes to Task.Run.
                this.UC_Progress.CancelationTokenSource = cts;                

                frmProgress.AddControl(this.UC_Progress);

                // The work starts only once the form is shown, so UC_Progress is already on screen
                // when the first report arrives; setting DialogResult closes the modal dialog.
                frmProgress.Shown += new EventHandler(async (s, e) =>
                {
                    tResult = await StartTask(func, cts); // start task-ul

                    // A failed run leaves the window open, with the buttons shown by FinalTask; a
                    // cancelled run is closed in FinalTask with Cancel.
                    if (tResult.Success && this.CloseWhenFinished)
                    {
                        frmProgress.DialogResult = DialogResult.OK;                        
                    }                    
                });

                // Blocks until DialogResult is set or the user closes the window; tResult then
                // holds whatever the Shown handler stored.
                frmProgress?.ShowDialog();
                // The caller's token source is disposed here, so the caller must not use it after
                // this method returns.
                if (cts != null) cts.Dispose();                
                frmProgress?.Dispose();
                frmProgress = null;
                return tResult;
            }
        }

        /// <summary>
        /// The token goes only to Task.Run, so a source cancelled before the start yields a
        /// Canceled task; stopping during the run depends on func observing the same source.
        /// ContinueWith hands the finished task to FinalTask whatever its status. Any exception
        /// that still escapes becomes a failed result with the full error text.
        /// </summary>
        private async Task<TaskResult> StartTask(Func<Task<TaskResult>> func, CancellationTokenSource cts = null)
        {
            TaskResult tResult = new TaskResult();

            try
            {
                if (cts != null)
                {
                    tResult = await Task.Run(() =>
                    {
                        return func(); // se executa functia primita ca parametru
                    }, cts.Token).ContinueWith((t) => FinalTask(t));
                }
                else
                {
                    tResult = await Task.Run(() =>
                    {
                        return func(); // se executa functia primita ca parametru
                    }).ContinueWith((t) => FinalTask(t));
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = Functions.GetFullErrorMessage(ex);
            }
            return tResult;
        }

        /// <summary>
        /// Maps the task's final status to a result. Canceled reports an abort message and closes
        /// the window with Cancel. Faulted reports the full exception text and shows the buttons.
        /// Any other status shows the buttons and returns func's own result unchanged.
        /// </summary>
        private TaskResult FinalTask(Task<TaskResult> t)
        {
            TaskResult tResult = new TaskResult();
            switch (t.Status)
            {
                case TaskStatus.Canceled:
                    tResult.Success = false;
                    tResult.Message = "Operatia a fost anulata!";
                    this.OnProgressChanged(tResult);
                    this.AddUCProgress(() =>
                    {
                        this.UC_Progress.FindForm().DialogResult = DialogResult.Cancel;
                    });

                    return tResult;
                case TaskStatus.Faulted:
                    tResult.Success = false;
                    tResult.Message = Functions.GetFullErrorMessage(t.Exception);
                    this.OnProgressChanged(tResult);
                    this.AddUCProgress(() =>
                    {
                        this.UC_Progress.ShowButtons();
                    });

                    return tResult;
                case TaskStatus.RanToCompletion:
                default:
                    this.AddUCProgress(() => 
                    {
                        this.UC_Progress.ShowButtons();
                    });
                    return t.Result;
            }
        }

        /// <summary>
        /// Step labels read k/N, where N is the number of actions. ProgressValue is not reset, so a
        /// second run on the same instance counts on from the earlier value.
        /// </summary>
        internal async Task<TaskResult> RunActionTasks(List<ActionTask> lstActions, string title, bool lastActionIsMandatory = true)
        {
            this.MaximumProgress = lstActions.Count();
            int currentStep = 1;
            this.AddUCProgress(() => {
                this.UC_Progress.lbl_Info_Title.Text = title;
            });

            // reset pt rezultatul final
            TaskResult tResult = new TaskResult() { Success = true };

            // operatii
            TaskResult tResultTemp = new TaskResult();
            for (int i = 0; i < lstActions.Count; )
            {
                // The variable still points at the previous action's result, so that object is
                // reused for this step's banner before the action's own result replaces it.
                tResultTemp.Success = true;
                tResultTemp.Message = "Pasul " + currentStep++ + "/" + MaximumProgress + " - " + lstActions[i].Title.ToUpper();

                // update label
                this.AddUCProgress(() => {
                    this.UC_Progress.lbl_Info_1.Text = tResultTemp.Message;
                });

                // apel event
                this.OnProgressChanged(tResultTemp);

                // run action            
                tResultTemp = await lstActions[i].ExecuteAction();

                // set global success flag; a step marked ContinueOnFailure does not fail the run
                tResult.Success &= tResultTemp.Success || lstActions[i].ContinueOnFailure;

                // check operation status              
                if (!tResultTemp.Success)
                {
                    // Failure messages build up one per line, including those of ContinueOnFailure
                    // steps, even though such steps do not clear Success.
                    if (Functions.IsNullOrEmpty(tResult.Message))
                    {
                        tResult.Message = tResultTemp.Message;
                    }
                    else
                    {
                        tResult.Message = string.Join(Environment.NewLine, tResult.Message, tResultTemp.Message);
                    }

                    tResultTemp.Message = "Eroare la " + lstActions[i].Title + Environment.NewLine + tResultTemp.Message;
                    this.OnProgressChanged(tResultTemp);
                    // A step marked ContinueOnFailure only reports its error; the next step runs.
                    if (lstActions[i].ContinueOnFailure) { i++; continue; }
                    // With lastActionIsMandatory false, the first failure of a step without
                    // ContinueOnFailure ends the run at once. Otherwise the run jumps to the last
                    // action so that it still executes: with five actions and step 2 failing, step
                    // 5 runs next, labelled 5/5.
                    if (!lastActionIsMandatory) break;

                    // daca ultima operatie a esuat, nu se mai reia
                    if (i == lstActions.Count - 1) break;

                    // in cazul in care o operatie esueaza sare la ultima operatie
                    i = lstActions.Count - 1; // sare la ultimul element
                    // currentStep counts from 1, so the last step's label reads Count/Count.
                    currentStep = i + 1; // reset currentStep
                    continue;
                }

                // if everything is ok, then update progress
                this.AddUCProgress(() =>
                {
                    this.UC_Progress.panel_ExtraProgress.Visible = false;
                });

                // ProgressValue grows only on success, so after a jump the bar stops short of the
                // maximum; with five actions where steps 1 and 5 succeed, it ends at 2 of 5.
                this.ProgressValue += 1;
                this.OnProgressChanged(tResultTemp);
                i++;
            }

            // The final label changes only when a step failed without ContinueOnFailure.
            if (!tResult.Success)
            {
                this.AddUCProgress(() => {
                    this.UC_Progress.lbl_Info_1.Text = "Eroare " + title + "!";
                });
            }

            return tResult;
        }    
    }
}
