/*
 * Loads the tenants of the user in userXml, with their institutions' tariffs, in the background,
 * then answers per-SAP-ID questions about them. The constructor starts GetTenantsList on a task at
 * once; that task fills Tenants, sets IsLoaded and raises TenantsLoaded on its own thread, so
 * queries made earlier see an empty or partial list. Every query looks up the first tenant whose
 * SapId matches and returns 0 or DateTime.MinValue when none does.
 */
using valvivex.clickbox.dto;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;

namespace valvivex.clickbox
{
    internal class TenantsReader
    {
        public List<Tenant> Tenants { get; set; } = new List<Tenant>();
        private string userXml { get; set; }
        public bool IsLoaded { get; set; }

        public event EventHandler TenantsLoaded;

        public TenantsReader(string userXml)
        {
            this.userXml = userXml;
            // If loading throws, IsLoaded stays false and TenantsLoaded is never raised.
            Task.Factory.StartNew(GetTenantsList);
        }

        /// <summary>
        /// Returns 0 for an unknown SapId, the same as InstitutionsCount below.
        /// </summary>
        public int CountInstitutionOf(string sapId) => Tenants.Find(r => r.SapId == sapId)?.LifeInstitutions.Count ?? 0;

        /// <summary>
        /// Highest TarifId among the tenant's institutions; a missing tariff counts as 0, so
        /// tariffs 2, -1 and none give 2.
        /// </summary>
        public int TarifInstitutionOf(string sapId)
        {
            var maxTarif = 0;
            var tenant = Tenants.Find(r => r.SapId == sapId);
            if (tenant != null)
            {
                foreach (var inst in tenant.LifeInstitutions)
                {
                    maxTarif = Math.Max(maxTarif, inst.Tarif?.TarifId ?? 0);
                }
            }
            return maxTarif;
        }

        /// <summary>
        /// Latest LastModifiedAt over the tenant's institutions, or DateTime.MinValue when none has
        /// one.
        /// </summary>
        public DateTime LastChangeInstitutionOf(string sapId)
        {
            var changed = DateTime.MinValue;
            var tenant = Tenants.Find(r => r.SapId == sapId);
            if (tenant != null)
            {
                foreach (var inst in tenant.LifeInstitutions)
                {
                    if (changed < (inst.Tarif?.LastModifiedAt ?? DateTime.MinValue))
                    {
                        changed = (inst.Tarif.LastModifiedAt ?? DateTime.MinValue);
                    }
                }
            }
            return changed;
        }

        private void GetTenantsList()
        {
            IsLoaded = false;
            var ts = new TenantsInfoService(new Xml(userXml));
            // The count result is discarded; only ts.TenantXml is read afterwards.
            ts.GetInstitutionCount(null, out _);
            XmlNodeList tenantList = ts.TenantXml.DocumentElement.SelectNodes("tenants");
            foreach (XmlElement tenantItem in tenantList)
            {
                var tenant = new Tenant();
                tenant.SapId = tenantItem.SelectSingleNode("CorporateSapId")?.InnerText;
                XmlNodeList instList = tenantItem.SelectNodes("lifeInstitution");
                foreach (XmlElement instItem in instList)
                {
                    var inst = new LifeInstitution();
                    inst.UID = instItem.SelectSingleNode("uid")?.InnerText;
                    XmlNodeList tarifList = instItem.SelectNodes("tarif");
                    // A new tariff object is created for each tarif element, so when several exist
                    // the last one wins.
                    foreach (XmlElement tarifItem in tarifList)
                    {
                        inst.Tarif = new ClickBoxTarif();
                        // A missing or non-numeric value gives TarifId -1, a missing or unparsable
                        // initializedAt gives the current time, and a missing lastModifiedAt gives
                        // null; dates parse with the current culture.
                        if (int.TryParse(tarifItem.SelectSingleNode("value")?.InnerText, out int tarifI))
                        {
                            inst.Tarif.TarifId = tarifI;
                        }
                        else
                        {
                            inst.Tarif.TarifId = -1;
                        }

                        if (DateTime.TryParse(tarifItem.SelectSingleNode("initializedAt")?.InnerText,
                                              out var initializedAt))
                        {
                            inst.Tarif.InitializedAt = initializedAt;
                        }
                        else
                        {
                            inst.Tarif.InitializedAt = DateTime.Now;
                        }

                        if (DateTime.TryParse(tarifItem.SelectSingleNode("lastModifiedAt")?.InnerText,
                                              out var lastModifieddAt))
                        {
                            inst.Tarif.LastModifiedAt = lastModifieddAt;
                        }
                        else
                        {
                            inst.Tarif.LastModifiedAt = null;
                        }
                    }

                    tenant.LifeInstitutions.Add(inst);
                }

                Tenants.Add(tenant);
            }

            IsLoaded = true;
            TenantsLoaded?.Invoke(this, EventArgs.Empty);
        }

        public int TenantsCount() => Tenants.Count;

        public int InstitutionsCount(string sapId) => Tenants.Find(t => t.SapId == sapId)?.LifeInstitutions.Count ?? 0;
    }
}
