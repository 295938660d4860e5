/*
 * Sends institution data through InstitutionAsyncService while a progress dialog on the owning
 * form control shows the status, and reports the outcome through one OnFinished event. The
 * constructor creates the dialog and hands it to the control; SendToClickboxAsync creates the
 * service, wires its events and starts a POST. OnFinished is raised when the service finishes,
 * when a status update reports completion, or when starting throws.
 */
using System;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class InstitutionSendAsyncWrapper : IDisposable {
        public event EventHandler<FinishedAsyncEventArgs> OnFinished;
        public InstitutionSendAsyncWrapper(UI.Forms.RegistrFormControl parentControl, Tools.Xml xmlUser, Tools.Xml xmlData, FormMode formMode) {
            this.parentControl = parentControl;
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
            this.formMode = formMode;
            // The title text is the Part.Zalozeni resource for ADD and Part.Ulozeni for any other
            // mode.
            progress = new ShowProgressCustom("ProgressForm.About", formMode == FormMode.ADD ? Localization.GetResource("Part.Zalozeni") : Localization.GetResource("Part.Ulozeni"));
            this.parentControl.DialogControl = progress;
            
        }

        private UI.Forms.RegistrFormControl parentControl { get; set; }
        private Tools.Xml xmlUser { get; set; }
        private Tools.Xml xmlData { get; set; }
        private FormMode formMode { get; set; }
        private ShowProgressCustom progress {get; set;}
        private Services.InstitutionAsyncService service { get; set; }

        public void Dispose() {
            service?.Dispose();
            xmlUser = null;
            xmlData = null;
            progress?.Dispose();
            parentControl = null;
        }
            

        public void SendToClickboxAsync() {
            try {
                
                RequestMethod requestMethod;
                // EDIT uses the properties-update endpoint; any other mode uses the register
                // endpoint.
                if (formMode == FormMode.EDIT) {
                    service = new Services.InstitutionAsyncService("institution-properties-update-async", xmlUser, xmlData);
                    requestMethod = RequestMethod.POST;
                } else {
                    service = new Services.InstitutionAsyncService("institution-register-async", xmlUser, xmlData);
                    requestMethod = RequestMethod.POST;
                }
                // Removing each handler before adding it keeps at most one subscription per
                // handler.
                service.OnStatusChange -= new EventHandler<AsyncChangeStatusArgs>(Service_OnStatusChange);
                service.OnStatusChange += new EventHandler<AsyncChangeStatusArgs>(this.Service_OnStatusChange);
                service.OnFinished -= new EventHandler<FinishedAsyncEventArgs>(Service_OnFinished);
                service.OnFinished += new EventHandler<FinishedAsyncEventArgs>(this.Service_OnFinished);
                service.SendToClickbox(requestMethod);
            } catch (Exception ex) {
                // A failure while creating or starting the service is logged and reported to
                // OnFinished as an exception result, carrying ExceptionWriter's error code and
                // XML.
                logger.Logger.Exception(ex, false);
                using (var w = new ExceptionWriter(ex)) {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(w.ErrorCode, true, w.ToXml())); 
                }
            }
        }

        private void Service_OnFinished(object sender, FinishedAsyncEventArgs e) {
            OnFinished?.Invoke(sender, e);
        }

        private void Service_OnStatusChange(object sender, AsyncChangeStatusArgs e) {
            progress.ShowProgressAbout = e.Description;
            // On completion the handlers are detached and the service is disposed before
            // OnFinished is raised with status 0, no exception and no output, so no later service
            // event reaches this wrapper.
            if (e.IsCompleted) {
                service.OnFinished -= new EventHandler<FinishedAsyncEventArgs>(this.Service_OnFinished);
                service.OnStatusChange -= new EventHandler<AsyncChangeStatusArgs>(this.Service_OnStatusChange);
                service.Dispose();
                Service_OnFinished(this, new FinishedAsyncEventArgs(0, false, null));
            }
        }
    }
}
