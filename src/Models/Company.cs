/*
 * Holds one company's upload, whose Content is a JSON array of reports that is parsed only when
 * requested.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreRia.Models
{
    public class Company
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }

        public string Content { get; set; }

        public DateTime UploadPeriode { get; set; }

        public IEnumerable<Report> GetReports()
        {
            // Content is deserialised again on each call, so every call builds new Report objects.
            return JsonConvert.DeserializeObject<IEnumerable<Report>>(Content);
        }
    }
}
