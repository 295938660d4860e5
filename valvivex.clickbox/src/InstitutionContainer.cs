/*
 * Owns per-user service objects for one institution form and forwards their completion events to
 * subscribers. Setting the user XML tears down the old services and builds new ones from it.
 * Setting Contract starts an ARES lookup, a tariff check and a contract fetch for that
 * institution. ShowRegistracniFormular starts a background worker and blocks until one of the
 * worker handlers cancels completeToken, then returns whatever XML that handler left in _out.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using valvivex.clickbox.Classes;
using valvivex.clickbox.dto;
using valvivex.clickbox.dto.ares;
using valvivex.clickbox.logger;
using valvivex.clickbox.RegistrationProcess;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.Properties;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class InstitutionContainer
    {
        /// <summary>
        /// Lets AresCheck run even in EDIT mode. TarifCheck ignores this flag.
        /// </summary>
        public bool IsAdminLogin { get; set; }
        ModulAliveService aliveService;
        AresServices aresService;
        ContractService contractService;
        InstitutionEmailGenerateService emailGenerateService;
        Xml _xmlUser;
        /// <summary>
        /// The setter disposes the current services before anything else. Assigning null, as
        /// Dispose does, leaves no services. Any other value rebuilds them with ServicesCtor, which
        /// also reads xmlData.
        /// </summary>
        Xml xmlUser
        {
            get { return _xmlUser; }
            set
            {
                _xmlUser = value;
                ServicesDispose();
                if (value == null) return;
                ServicesCtor(value); 
            }
        }
        Xml xmlData { get; set; }
        Speciality _speciality;
        public Speciality Speciality
        {
            get { return _speciality; }
            // NONE is replaced by ARMY when ComStarter.IsArmy() is true, so ARMY-only branches in
            // AresCheck and TarifCheck can run even when callers passed NONE.
            private set { _speciality = (value == Speciality.NONE && ComStarter.IsArmy()) ? Speciality.ARMY : value; }
        }
        public FormMode EditMode { get; private set; }
        public FormType AisType { get; private set; }
        Institution _contract;
        public Institution Contract {
            get { return _contract; }
            // Every assignment fires the three checks at once with the new institution's values.
            // The constructor's empty Institution goes through the same path, and the guards in
            // each check decide whether anything runs.
            private set
            {
                _contract = value;
                AresCheck(_contract.Ico);
                TarifCheck(_contract.TenantSapId, _contract.Ico);
                ContractFetchAsync(_contract.CorporateSapId);
            }
        }
        FormBase mainForm { get; set; }
        /// <summary>
        /// Updated by both OnAliveChecked subscriptions, the one made in ServicesCtor and the one
        /// made in the constructor.
        /// </summary>
        public Alive Alive { get; private set; }
        public event EventHandler<AresCheckArgs> OnAresCompleted;
        public event EventHandler<TarifCheckArgs> OnTarifCompleted;
        public event EventHandler<AliveCheckArgs> OnAliveCompleted;
        public event EventHandler<ContractFetchArgs> OnContractFetchCompleted;
        public event EventHandler<EmailGeneratedArgs> OnEmailGenerated;

        public InstitutionContainer(Xml xmlUser, Xml xmlData) : this(xmlUser, xmlData, FormMode.ADD, FormType.AIS, Speciality.NONE)
        {
        }

        public InstitutionContainer(Xml xmlUser, Xml xmlData, FormMode formMode, FormType formType) : this(xmlUser, xmlData, formMode, formType, Speciality.NONE)
        {
        }

        public InstitutionContainer(Xml xmlUser, Xml xmlData, FormMode formMode, FormType formType, Speciality speciality)
        {
            // Assigned before xmlUser, so ContractService is built with the data.
            this.xmlData = xmlData;
            this.xmlUser = xmlUser;
            this.EditMode = formMode;
            this.AisType = formType;
            this.Speciality = speciality;
            Contract = new Institution();
            // Adds a second subscription beside the one made in ServicesCtor; this one raises
            // OnAliveCompleted.
            aliveService.OnAliveChecked += InstitutionContainer_OnAliveChecked;
            AliveCheck();
        }



        /// <summary>
        /// Setting xmlUser to null runs the setter, which disposes the services, so no separate
        /// service cleanup is needed here.
        /// </summary>
        public void Dispose()
        {
            Contract.Dispose();
            mainForm?.Dispose();
            xmlUser = null;
        }

        /// <summary>
        /// Each service event is relayed to the matching public event, except alive results, which
        /// only update Alive here. ContractService takes both the user XML and the xmlData field,
        /// which is why xmlData must be assigned first. The email service receives the user XML as
        /// a string.
        /// </summary>
        private void ServicesCtor(Xml value)
        {
            aliveService = new ModulAliveService(value, true);
            aliveService.OnAliveChecked += delegate (object o, AliveCheckArgs e)
            {
                Alive = e.Alive;
            };
            aresService = new AresServices();
            aresService.OnAresAsynchDownloaded += delegate (object s, AresCheckArgs a)
            {
                OnAresCompleted?.Invoke(s, a);
            };
            contractService = new ContractService(value, xmlData);
            contractService.OnTarifChecked += delegate (object o, TarifCheckArgs e)
            {
                OnTarifCompleted?.Invoke(o, e);
            };
            contractService.ContractFetchCompleted += delegate (object s, ContractFetchArgs a)
            {
                OnContractFetchCompleted?.Invoke(s, a);
            };
            emailGenerateService = new InstitutionEmailGenerateService(value.ToString());
            emailGenerateService.OnEmailGenerated += delegate (object s, EmailGeneratedArgs a)
            {
                OnEmailGenerated?.Invoke(s, a);
            };

        }

        /// <summary>
        /// Each service is checked for null because the first xmlUser assignment runs this before
        /// any service exists.
        /// </summary>
        private void ServicesDispose()
        {
            if (aliveService != null)
            {
                aliveService.OnAliveChecked -= delegate (object o, AliveCheckArgs e)
                 {
                     OnAliveCompleted(o, e);
                 };
                aliveService.Dispose();
            }
            if (contractService != null)
            {
                contractService.OnTarifChecked -= delegate (object o, TarifCheckArgs e)
                {
                    OnTarifCompleted(o, e);
                };
                contractService.ContractFetchCompleted -= delegate (object s, ContractFetchArgs a)
                {
                    OnContractFetchCompleted(s, a);
                };
                contractService.Dispose();
            }
            if (aresService != null)
            {
                aresService.OnAresAsynchDownloaded -= delegate (object s, AresCheckArgs a)
                {
                    OnAresCompleted?.Invoke(s, a);
                };
                aresService.Dispose();
            }
            if (emailGenerateService != null)
            {
                emailGenerateService.OnEmailGenerated -= delegate (object s, EmailGeneratedArgs a)
                 {
                     OnEmailGenerated?.Invoke(s, a);
                 };
                emailGenerateService.Dispose();
            }

        }

        /// <summary>
        /// Result slot written by the worker handlers and returned after the wait ends. A success
        /// whose payload is not Xml leaves the previous value in place.
        /// </summary>
        private Xml _out;
        /// <summary>
        /// Replaced on each ShowRegistracniFormular call. The worker handlers cancel it to release
        /// the blocked caller.
        /// </summary>
        private CancellationTokenSource completeToken = new CancellationTokenSource();
        public Xml ShowRegistracniFormular()
        {
            completeToken = new CancellationTokenSource();
            // When both vxinstitutionuid and institutionkey have values, the property worker runs.
            // Otherwise, the load worker runs. Both receive the data XML as userData and the user
            // XML as confData.
            if (Helper.IsNotNullOrEmpty(xmlData.SelectSingleValue("vxinstitutionuid")) && Helper.IsNotNullOrEmpty(xmlData.SelectSingleValue("institutionkey")))
            {
                InstitutionGetPropertyWorker worker = new InstitutionGetPropertyWorker();
                worker.OnError += Worker_OnError;
                worker.OnCancel += Worker_OnCancel;
                worker.OnSuccess += GetProperty_OnSuccess;
                var dict = new System.Collections.Generic.Dictionary<string, object> {
                    { "userData",xmlData},
                    { "confData",xmlUser}
                };
                worker.StartAsync(dict);

            }
            else
            {
                var worker = new InstitutionLoadWorker();
                worker.OnError += Worker_OnError;
                worker.OnCancel += Worker_OnCancel;
                worker.OnSuccess += InstitutionLoad_OnSuccess;
                var dict = new System.Collections.Generic.Dictionary<string, object> {
                    { "userData",xmlData},
                    { "confData",xmlUser}
                };
                worker.StartAsync(dict);
            }

            // Polls every 500 ms until a worker handler cancels completeToken. The token is
            // recreated on each call, so every call waits for its own worker.
            var task = Task.Run(() =>
            {
                while (!completeToken.Token.IsCancellationRequested)
                {
                    completeToken.Token.ThrowIfCancellationRequested();
                    Thread.Sleep(500);
                }
            });
            try
            {
                // The wait is tied to the same token, so a handler's Cancel ends it with
                // OperationCanceledException, and the first catch returns _out.
                task.Wait(completeToken.Token);
            }
            catch (OperationCanceledException)
            {
                return _out;
            }
            catch (Exception ae)
            {
                using (var writer = new ExceptionWriter(ae))
                {
                    Logger.Exception(ae, true);
                    return writer.ToXml();
                }
            }
            return new Xml("<null />");
        }


        public void AresCheck(string ico)
        {
            // In EDIT mode, the lookup runs only for an admin login. An ico that
            // Helper.IsNullOrEmpty rejects also skips it.
            if ((EditMode == FormMode.EDIT && !IsAdminLogin) || Helper.IsNullOrEmpty(ico)) { return; }
            if (Speciality == valvivex.clickbox.Speciality.ARMY)
            {
                // ARMY skips the network service: the record comes from the embedded Ares_Army
                // resource, and OnAresCompleted is raised synchronously on the caller's thread.
                Ares ares = new Ares(new Xml(Resources.Ares_Army));
                OnAresCompleted?.Invoke(this, new AresCheckArgs(ares.AresOdpoved.Zaznam, true));
                return;
            }
            aresService.GetAsynch(ico);
        }

        public void TarifCheck(string sapid, params string[] ico)
        {
            // EDIT mode always skips the check. The Contract setter passes one Ico, so ico.Length
            // is 1 there even when that Ico is null.
            if (EditMode == FormMode.EDIT || ico.Length == 0) { return; }
            if (Speciality == valvivex.clickbox.Speciality.ARMY)
            {
                // ARMY raises the result synchronously with the fixed value 11 and the given ico
                // array instead of calling the service.
                OnTarifCompleted?.Invoke(this, new TarifCheckArgs(11, ico));
                return;
            }
            contractService.TarifCheckForIcoAsync(sapid, ico);
        }

        public void AliveCheck()
        {
            if (aliveService == null) { return; }
            // AliveCheck passes false and AliveCheckAsync passes true. Otherwise, the two methods
            // are the same.
            aliveService.GetAliveAsync(false);
        }

        public void AliveCheckAsync()
        {
            if (aliveService == null) { return; }
            aliveService.GetAliveAsync(true);
        }

        public void ContractFetchAsync(string sapId)
        {
            // Also returns when no services exist, such as after Dispose.
            if (contractService == null || Helper.IsNullOrEmpty(sapId)) { return; }
            contractService.ContractFetchAsync(sapId);
        }

        public void EmailGenerateAsync()
        {
            if (emailGenerateService == null) { return; }
            emailGenerateService.GenerateAsynch();
        }
        /// <summary>
        /// Cancelling the token is what unblocks ShowRegistracniFormular, so each worker handler
        /// ends with it.
        /// </summary>
        private void GetProperty_OnSuccess(object sender, WorkerDoSuccess e)
        {
            var outXml = e.Object as Xml;
            if (outXml != null) { _out = outXml; }
            completeToken.Cancel();
        }

        private void JoinData_OnSuccess(object sender, WorkerDoSuccess e)
        {

            var worker = new InstitutionLoadWorker();
            worker.OnError += Worker_OnError;
            worker.OnCancel += Worker_OnCancel;
            worker.OnSuccess += InstitutionLoad_OnSuccess;
            var dict = new System.Collections.Generic.Dictionary<string, object> {
                { "userData",xmlData}};
            worker.StartAsync(dict);
        }

        private void InstitutionLoad_OnSuccess(object sender, WorkerDoSuccess e)
        {
            var outXml = e.Object as Xml;
            if (outXml != null) { _out = outXml; }
            completeToken.Cancel();
        }

        private void Worker_OnCancel(object sender, WorkerDoCancel e)
        {
            // A user cancellation is returned as a small result document with canceled=true and
            // source=user.
            _out = new Xml("<result />");
            _out.InsertUpdateChild("canceled", "true");
            _out.InsertUpdateChild("source", "user");
            completeToken.Cancel();
        }

        private void Worker_OnError(object sender, WorkerDoError e)
        {
            // The worker's exception is turned into XML and handed back as the result instead of
            // being rethrown.
            using (var writer = new ExceptionWriter(e.Exception))
            {
                _out = writer.ToXml();
            }
            completeToken.Cancel();
        }

        /// <summary>
        /// Subscribed in the constructor after the services exist. It updates Alive and is the only
        /// path that raises OnAliveCompleted.
        /// </summary>
        void InstitutionContainer_OnAliveChecked(object sender, AliveCheckArgs e)
        {
            Alive = e.Alive;
            OnAliveCompleted?.Invoke(sender, e);
        }
    }
}
