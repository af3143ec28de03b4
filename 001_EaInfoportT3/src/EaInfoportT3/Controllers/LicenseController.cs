/*
 * Shows administrators a page describing the installed licence. Index starts from a dictionary of
 * default feature flags and overwrites most of them with boolean values read from the Modules and
 * Features sections of the injected Licence. It then formats the validity and support end dates,
 * reads the repository limit and the customer name and kind, and passes all of this to the view
 * through LicenseViewModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3.Services;

namespace EaInfoportT3.Controllers {
    /// <summary>
    /// Only callers that meet the RequireAdministratorRole policy can open this page.
    /// </summary>
    [Authorize(Policy="RequireAdministratorRole")]
    public class LicenseController : CalvoviaController {
        private Licence Licence { get; set; }

        public LicenseController(Licence licence) {
            Licence = licence;
        }

        public async Task<IActionResult> Index() {
            // Every key except Repository is overwritten below, so Repository is the only flag
            // that keeps its value from here and is always shown as true.
            Dictionary<string, bool> booleans = new Dictionary<string, bool> {
                {"Repository", true},
                {"PackagePermission", false},
                {"Discussion", true},
                {"ActiveDirectory", false},
                {"AccessKeys", false},
                {"DynamicDetail", false},
                {"Publication", false},
                {"Edit", false},
                {"Views", false},
                {"XMIExchange", false},
                {"Notification", false}
            };

                // Each read falls back to false, so a flag missing from the licence shows as
                // disabled.
                booleans["Publication"] = Licence.GetSection("Modules").GetValue<bool>("Publication", false);
                booleans["ActiveDirectory"] = Licence.GetSection("Modules").GetValue<bool>("ActiveDirectory", false);                
                booleans["XMIExchange"] = Licence.GetSection("Modules").GetValue<bool>("XMIExchange", false);
                booleans["DynamicDetail"] = Licence.GetSection("Features").GetValue<bool>("DynamicDetail", false);
                // Dictionary keys do not always match licence keys: Discussion comes from
                // "Discusion", AccessKeys from LinkWithKey, PackagePermission from TreeRightRead,
                // and Views from Modules/View.
                booleans["Discussion"] = Licence.GetSection("Features").GetValue<bool>("Discusion", false);
                booleans["AccessKeys"] = Licence.GetSection("Features").GetValue<bool>("LinkWithKey", false);
                booleans["PackagePermission"] = Licence.GetSection("Features").GetValue<bool>("TreeRightRead", false);
                booleans["Edit"] = Licence.GetSection("Features").GetValue<bool>("Edit", false);
                booleans["Views"] = Licence.GetSection("Modules").GetValue<bool>("View", false);
                booleans["Notification"] = Licence.GetSection("Features").GetValue<bool>("Notification", false);

                var licenseViewModel = new LicenseViewModel();


            licenseViewModel.Booleans = booleans;
            string valTo =  Licence.GetSection("Validity").GetValue<string>("To", "");
            string supTo = Licence.GetSection("Support").GetValue<string>("To", "");
            // DateTime.Parse uses the current culture; a date the licence does not give stays
            // empty. For example, "2030-01-31" is shown as 31/01/2030.
            licenseViewModel.ValidityTo = valTo == "" ? "" : DateTime.Parse( valTo).ToString("dd/MM/yyyy") ;
            licenseViewModel.SupportTo = supTo == "" ? "" : DateTime.Parse(supTo).ToString("dd/MM/yyyy");
            // A licence without a Repositories limit shows 0.
            licenseViewModel.Repositories = Licence.GetSection("Limits").GetValue<int>("Repositories", 0);
            licenseViewModel.Name = Licence.GetSection("Customer").GetValue<string>("Name", "");
            licenseViewModel.Kind = Licence.GetSection("Customer").GetValue<string>("Kind", "");

            return View(licenseViewModel);
        }
    }

    /// <summary>
    /// Holds values that are already formatted for the licence view, so the view does no parsing of
    /// its own.
    /// </summary>
    public class LicenseViewModel {
        public string Name { get; set; }
        /// <summary>
        /// The support and validity dates are kept as dd/MM/yyyy strings, or as empty strings when
        /// the licence has no date.
        /// </summary>
        public string SupportTo { get; set; }
        public string ValidityTo { get; set; }

        /// <summary>
        /// Flag names are the dictionary keys built in Index, not the key names used in the
        /// licence.
        /// </summary>
        public Dictionary<string, bool> Booleans { get; set; }
        public int Repositories { get; set; }
        public string Kind { get; set; }
    }
}
