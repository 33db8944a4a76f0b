// Stand-in for the host program's SDK (namespace Gpx): the base class that the host loads a
// plug-in through, and the plain data holders that the plug-in fills. Only the members that
// CallaVik calls are here.
using System;
using System.Collections.Generic;

namespace Gpx
{
    public abstract class GpxBase
    {
        public abstract bool DelayedLoading { get; set; }
        public abstract void Open(Dictionary<string, string> properties);
        public abstract void Open(string connectionString);
        public abstract void Close();
        public abstract bool IsOpen { get; }
        public abstract string GetCurrentProviderId();
        public abstract GpxProvider GetProviderDetails(string providerId);
        public abstract string GetCurrentPatientId();
        public abstract GpxPatient GetPatientDetails(string patientId);
        public abstract List<GpxAdverseReaction> GetAdverseReactions(string patientId, DateTime minEnteredDate);
        public abstract List<GpxDiagnosis> GetDiagnoses(string patientId, DateTime minEnteredDate);
        public abstract List<GpxImmunisation> GetImmunisations(string patientId, DateTime minEnteredDate);
        public abstract List<GpxMedication> GetMedications(string patientId, DateTime minEnteredDate);
        public abstract List<GpxObservation> GetObservations(string patientId, DateTime minEnteredDate);
        public abstract List<GpxPathologyReport> GetPathologyReports(string patientId, DateTime minEnteredDate);
        public abstract List<GpxProcedure> GetProcedures(string patientId, DateTime minEnteredDate);
        public abstract List<GpxDocument> GetDocuments(string patientId, DateTime minEnteredDate);
        public abstract List<GpxProviderNotes> GetProviderNotes(string patientId, DateTime minEnteredDate);
        public abstract List<GpxDocument> GetDocumentContent(GpxDocument document);
    }

    public enum GpxNotificationMethod
    {
        Messaging
    }

    public abstract class GpxConnectionProperties
    {
        protected GpxNotificationMethod notificationMethod;

        public abstract Dictionary<string, string> Properties { get; }
    }

    public class GpxCode
    {
        public string Code { get; set; }
        public string Value { get; set; }
        public string TerminologyId { get; set; }

        public void setCodedText(GpxCode code)
        {
            Code = code.Code;
            Value = code.Value;
            TerminologyId = code.TerminologyId;
        }
    }

    public static class GpxTerminology
    {
        public static readonly GpxCode PRECAUTION_TYPE_ALLERGY = new GpxCode { Code = "ALLERGY", Value = "Allergy", TerminologyId = "GPX" };
        public static readonly GpxCode GPX_GENERAL_OBSERVATIONS = new GpxCode { Code = "GENERAL_OBSERVATIONS", Value = "General observations", TerminologyId = "GPX" };
    }

    public enum GpxGenderCode
    {
        FemaleGender,
        MaleGender,
        IndeterminateGender
    }

    public enum GpxATSICode
    {
        Aboriginal,
        TorresStraitIslander,
        AboriginalAndTorresStraitIslander,
        NotStated,
        Other
    }

    public class GpxAddress
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Postcode { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
    }

    public class GpxPartialDate
    {
        public int Year { get; }
        public int? Month { get; }
        public int? Day { get; }

        public GpxPartialDate(int year, int? month, int? day)
        {
            Year = year;
            Month = month;
            Day = day;
        }
    }

    public class GpxProvider
    {
        public string ProviderId { get; set; }
        public string ProviderNumber { get; set; }
        public string PrescriberNumber { get; set; }
        public string Title { get; set; }
        public string GivenNames { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string WorkPhone { get; set; }
        public string Fax { get; set; }
        public GpxAddress Address { get; } = new GpxAddress();
    }

    public class GpxPatient
    {
        public string PatientId { get; set; }
        public string Title { get; set; }
        public string GivenNames { get; set; }
        public string Surname { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public GpxGenderCode Gender { get; set; }
        public GpxATSICode AtsiStatus { get; set; }
        public string Email { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string MobilePhone { get; set; }
        public GpxAddress Address { get; } = new GpxAddress();
    }

    public class GpxAdverseReaction
    {
        public GpxCode Reaction { get; } = new GpxCode();
        public GpxCode Description { get; } = new GpxCode();
        public GpxCode PrecautionType { get; } = new GpxCode();
        public GpxCode Severity { get; } = new GpxCode();
        public string DescriptionText { get; set; }
        public DateTime EnteredDate { get; set; }
        public DateTime IdentificationDate { get; set; }
        public bool Active { get; set; }
    }

    public class GpxDiagnosis
    {
        public GpxCode DiagnosisName { get; } = new GpxCode();
        public GpxPartialDate DiagnosisDate { get; set; }
        public bool Active { get; set; }
        public string Comments { get; set; }
    }

    public class GpxProcedure
    {
        public GpxCode ProcedureName { get; } = new GpxCode();
        public GpxPartialDate ProcedureDate { get; set; }
    }

    public class GpxImmunisation
    {
        public GpxCode Vaccine { get; } = new GpxCode();
        public string BatchCode { get; set; }
        public string Sequence { get; set; }
        public string Notes { get; set; }
        public string AdministeredBy { get; set; }
        public DateTime? ImmunisationDate { get; set; }
        public DateTime? EnteredDate { get; set; }
    }

    public class GpxMedication
    {
        public GpxCode Drug { get; } = new GpxCode();
        public GpxCode GenericName { get; } = new GpxCode();
        public GpxCode Reason { get; } = new GpxCode();
        public string Dose { get; set; }
        public string Instructions { get; set; }
        public string Quantity { get; set; }
        public int Repeats { get; set; }
        public bool Current { get; set; }
        public DateTime? EnteredDate { get; set; }
    }

    public class GpxPathologyResult
    {
        public GpxCode Name { get; } = new GpxCode();
        public string Value { get; set; }
    }

    public class GpxPathologyReport
    {
        public string TestName { get; set; }
        public string LabName { get; set; }
        public string LabReference { get; set; }
        public string RequestedBy { get; set; }
        public string ReportHead { get; set; }
        public string ReportBody { get; set; }
        public string Comments { get; set; }
        public DateTime? ReportDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public List<GpxPathologyResult> PathologyResults { get; } = new List<GpxPathologyResult>();
    }

    public class GpxProviderNotes
    {
        public GpxCode NoteType { get; } = new GpxCode();
        public string Notes { get; set; }
        public DateTime EnteredDate { get; set; }
    }

    public class GpxObservationItem
    {
        public DateTime ObservationDate { get; set; }
        public string Name { get; }
        public string Value { get; }
        public string Units { get; }

        public GpxObservationItem(DateTime observationDate, string name, string value, string units)
        {
            ObservationDate = observationDate;
            Name = name;
            Value = value;
            Units = units;
        }
    }

    public class GpxObservation
    {
        public GpxCode ObservationType { get; }
        public DateTime EnteredDate { get; set; }
        public DateTime ObservationDate { get; set; }
        public List<GpxObservationItem> Items { get; } = new List<GpxObservationItem>();

        public GpxObservation(GpxCode observationType)
        {
            ObservationType = observationType;
        }

        public void Add(GpxObservationItem item)
        {
            Items.Add(item);
        }
    }

    public class GpxObservationManager
    {
        public List<GpxObservation> Observations { get; } = new List<GpxObservation>();

        public void AddObservationGroups(List<GpxObservation> observations)
        {
            Observations.AddRange(observations);
        }
    }

    public class GpxDocument
    {
        public string DocumentId { get; set; }
        public string DocumentName { get; set; }
        public string DocumentExtension { get; set; }
        public string Description { get; set; }
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Recipients { get; set; }
        public DateTime? DocumentDate { get; set; }
        public byte[] DocumentData { get; set; }
    }
}
