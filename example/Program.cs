// Does the host program's part: fills the settings, opens the plug-in, calls every job for one
// patient and prints what comes back.
using System;
using System.Collections;
using System.Globalization;
using CallaVik.common;
using Gpx;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Exits with 2 for too few arguments, 1 when anything throws (a bad boolean or date
        /// argument included), and 0 otherwise.
        /// </summary>
        public static int Main(string[] args)
        {
            // The ninth and tenth arguments are read by position, so giving a minimum date needs a
            // patient id or - in front of it.
            if (args.Length < 8)
            {
                Console.Error.WriteLine("Usage: mono Example.exe <clinical db> <office db> <icpc db> <mims db> <folder of CRS_Client.ini> " +
                                        "<log level> <log folder> <delayed loading: true|false> [patient id, or - for the client's] [minimum date yyyy-MM-dd]");
                Console.Error.WriteLine("Databases are given as server:path, e.g. localhost:/tmp/callavik-demo/clinical.fdb");
                return 2;
            }

            try
            {
                // TrimEnd removes every trailing slash before one is added, so /opt/crs, /opt/crs/
                // and /opt/crs// all become /opt/crs/.
                var properties = new RenmeRaProperties
                {
                    ClinicalPath = args[0],
                    OfficePath = args[1],
                    IcpcPath = args[2],
                    MimsPath = args[3],
                    InstallPath = args[4].TrimEnd('/') + "/",
                    LoggingLevel = args[5],
                    LoggingPath = args[6]
                };
                // bool.Parse accepts true or false in any letter case and otherwise throws, which
                // the catch below turns into exit code 1.
                var plugin = new CallaVik.CallaVik { DelayedLoading = bool.Parse(args[7]) };
                plugin.Open(properties.Properties);

                var patientId = args.Length > 8 && args[8] != "-" ? args[8] : plugin.GetCurrentPatientId();
                // Only a form such as 2021-03-07 is accepted; when no date is given, the lower
                // bound is 1 January 1900.
                var minDate = args.Length > 9 ? DateTime.ParseExact(args[9], "yyyy-MM-dd", CultureInfo.InvariantCulture) : new DateTime(1900, 1, 1);
                var providerId = plugin.GetCurrentProviderId();

                Console.WriteLine("Current provider: " + providerId);
                Print("Provider details", plugin.GetProviderDetails(providerId));
                Console.WriteLine("Patient: " + patientId + ", entered on or after " + minDate.ToString("yyyy-MM-dd"));
                Print("Patient details", plugin.GetPatientDetails(patientId));
                Print("Adverse reactions", plugin.GetAdverseReactions(patientId, minDate));
                Print("Diagnoses", plugin.GetDiagnoses(patientId, minDate));
                Print("Procedures", plugin.GetProcedures(patientId, minDate));
                Print("Immunisations", plugin.GetImmunisations(patientId, minDate));
                Print("Medications", plugin.GetMedications(patientId, minDate));
                Print("Observations", plugin.GetObservations(patientId, minDate));
                Print("Pathology reports", plugin.GetPathologyReports(patientId, minDate));
                Print("Provider notes", plugin.GetProviderNotes(patientId, minDate));
                var documents = plugin.GetDocuments(patientId, minDate);
                // The list that each GetDocumentContent call returns is discarded, so Print shows
                // only what those calls leave on the original document objects.
                if (plugin.DelayedLoading && documents != null)
                {
                    foreach (var document in documents)
                        plugin.GetDocumentContent(document);
                }
                Print("Documents", documents);

                plugin.Close();
                plugin.Dispose();
                return 0;
            }
            catch (Exception ex)
            {
                // Exception.ToString gives the type, the message, inner exceptions and the stack
                // trace, not just the message.
                Console.Error.WriteLine("Error: " + ex);
                return 1;
            }
        }

        /// <summary>
        /// A null result prints "none" and a collection prints its count, as in "Diagnoses: 3",
        /// while a single object such as a patient prints no count; list entries are numbered from
        /// #1 and their fields are indented four spaces, against two for a single object.
        /// </summary>
        private static void Print(string title, object value)
        {
            Console.WriteLine();
            Console.WriteLine(title + ":" + (value == null ? " none" : value is ICollection list ? " " + list.Count : ""));
            if (value is IEnumerable items)
            {
                var number = 0;
                foreach (var item in items)
                {
                    Console.WriteLine("  #" + ++number);
                    PrintFields(item, "    ");
                }
            }
            else if (value != null)
            {
                PrintFields(value, "  ");
            }
        }

        /// <summary>
        /// Walks the public properties by reflection and recurses into addresses and lists with a
        /// deeper indent; GetProperties promises no order, so the order of the lines may vary.
        /// </summary>
        private static void PrintFields(object item, string indent)
        {
            foreach (var property in item.GetType().GetProperties())
            {
                // A null value fails every type test below and prints as the bare label.
                var value = property.GetValue(item);
                var label = indent + property.Name + ": ";
                // A partial date prints only the parts it has, so year 2019 and month 3 give
                // 2019-03; a byte array is caught before the list case below, so it is not printed
                // byte by byte.
                if (value is GpxCode code)
                    Console.WriteLine(label + code.Value + " (code " + code.Code + ", terminology " + code.TerminologyId + ")");
                else if (value is GpxPartialDate date)
                    Console.WriteLine(label + date.Year + (date.Month.HasValue ? "-" + date.Month.Value.ToString("00") : "") + (date.Day.HasValue ? "-" + date.Day.Value.ToString("00") : ""));
                else if (value is DateTime time)
                    Console.WriteLine(label + time.ToString("yyyy-MM-dd HH:mm:ss"));
                else if (value is byte[] data)
                    Console.WriteLine(label + data.Length + " bytes");
                else if (value is GpxAddress)
                {
                    Console.WriteLine(label);
                    PrintFields(value, indent + "  ");
                }
                else if (value is IEnumerable list && !(value is string))
                {
                    // Strings are kept out of this case so that they print whole rather than one
                    // character per entry.
                    Console.WriteLine(label);
                    foreach (var entry in list)
                    {
                        // Each entry gets a dash line and its fields four spaces deeper.
                        Console.WriteLine(indent + "  -");
                        PrintFields(entry, indent + "    ");
                    }
                }
                else
                    Console.WriteLine(label + value);
            }
        }
    }
}
