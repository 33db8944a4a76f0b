/*
 * Runs each patient-data getter of the plugin against rows inserted into the office, clinical,
 * Icpc and Mims fixture databases, and checks how the columns map onto the Gpx result objects.
 * Most tests insert rows under their own patient and doctor ids, open a plugin with _db.Open, call
 * one or two getters and close it. The tests pin down the rules the getters keep: deleted rows are
 * left out, codes and values are trimmed, codes and flags map without regard to case, onset
 * precision limits which date parts are set, a minimum date filters rows, and a missing patient id
 * gives null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CallaVik.common;
using Gpx;
using Xunit;

namespace CallaVik.Tests
{
    [Collection("Database")]
    public class DataJobsTests
    {
        private static readonly DateTime MinDate = DatabaseFixture.MinDate;
        private readonly DatabaseFixture _db;

        public DataJobsTests(DatabaseFixture db)
        {
            _db = db;
        }

        private void Doctor(string code, string given, string family)
        {
            // Inserts a treating doctor whose prescriber number is P followed by the code. The
            // getters show doctors by given and family name, such as Ian Imm or Dee Doc.
            _db.Office("TREATING_DOCTORS", new { DOCTOR_CODE = code, TITLE = "Dr", GIVEN_NAME = given, FAMILY_NAME = family, PRESCRIBER_NO = "P" + code, EMAIL = code + "@example.org" });
        }

        [Fact]
        public void OpenConnectsAndCloseDisconnects()
        {
            var plugin = _db.Open();
            Assert.True(plugin.IsOpen);
            // A second Open with a connection string on an already open plugin does not throw, and
            // a single Close then leaves it closed.
            plugin.Open("connection string");
            plugin.Close();
            Assert.False(plugin.IsOpen);
            plugin.Dispose();

            // The log in the fixture folder records the clinical database path and each Open call
            // with its connection string.
            var log = File.ReadAllText(Path.Combine(_db.Folder, "Renmera.log"));
            Assert.Contains("ClinicalPath: " + _db.Properties[RenmeRaProperties.ClinicalDb], log);
            Assert.Contains("RenmeRa: Open(connection string)", log);
            // A plugin that was never opened reports IsOpen false.
            Assert.False(new CallaVik().IsOpen);
        }

        [Fact]
        public void GetProviderDetailsFallsBackToTheNextWorkPhone()
        {
            Doctor("DRP", "Ann", "Lee");
            // Phone 1 is blank and phone 2 is null, so WorkPhone falls through to phone 3.
            _db.Office("CLINICS", new { CLINIC_CODE = "CP", PHONE_NUMBER_1 = "  ", PHONE_NUMBER_2 = (string)null, PHONE_NUMBER_3 = "0299990000", FAX_NUMBER = "0299990001", ADDRESS_LINE_1 = "1 Main St", SUBURB_TOWN = "Sydney", POSTCODE = "2000" });
            // The provider number has a trailing space, and it comes back trimmed as 123456A.
            _db.Office("TREATING_DOCTOR_LOCATIONS", new { DOCTOR_CODE = "DRP", CLINIC_CODE = "CP", PROVIDER_NUMBER = "123456A " });
            var plugin = _db.Open();

            // The trailing space in the requested id is ignored when matching DRP.
            var provider = plugin.GetProviderDetails("DRP ");

            Assert.Equal("0299990000", provider.WorkPhone);
            Assert.Equal(new[] { "DRP", "123456A", "PDRP", "Ann", "Lee", "Sydney", "2000" },
                         new[] { provider.ProviderId, provider.ProviderNumber, provider.PrescriberNumber, provider.GivenNames, provider.Surname, provider.Address.Suburb, provider.Address.Postcode });
            // An unknown doctor code gives null rather than an empty provider.
            Assert.Null(plugin.GetProviderDetails("NOBODY"));
            // GetProviderNumber trims the doctor code too, and an empty clinic code gives null.
            Assert.Equal("123456A", GpxServices.GetProviderNumber(_db.Db, " DRP", "CP"));
            Assert.Null(GpxServices.GetProviderNumber(_db.Db, "DRP", ""));
            plugin.Close();
        }

        [Fact]
        public void GetPatientDetailsMapsGenderAtsiAndState()
        {
            // Lower-case f maps to female, ATSI 3 maps to Aboriginal and Torres Strait Islander,
            // and postcode 3000 maps to VIC.
            _db.Office("PATIENTS", new { PATIENT_ID = 301, TITLE = "Ms", GIVEN_NAME = "Jane", FAMILY_NAME = "Citizen", GENDER = "f", ATSI = "3", HOME_POSTCODE = "3000", HOME_SUBURB_TOWN = "Melbourne" });
            // The unrecognised X and unknown map to indeterminate and Other. No state column is
            // inserted, yet postcode 0870 gives NT, so the state is derived from the postcode.
            _db.Office("PATIENTS", new { PATIENT_ID = 302, GIVEN_NAME = "Kim", GENDER = "X", ATSI = "unknown", HOME_POSTCODE = "0870", DATE_OF_BIRTH = new DateTime(1980, 5, 6) });
            var plugin = _db.Open();

            var jane = plugin.GetPatientDetails("301");
            var kim = plugin.GetPatientDetails("302");

            Assert.Equal("301", jane.PatientId);
            Assert.Equal("Jane", jane.GivenNames);
            Assert.Equal(GpxGenderCode.FemaleGender, jane.Gender);
            Assert.Equal(GpxATSICode.AboriginalAndTorresStraitIslander, jane.AtsiStatus);
            Assert.Equal("VIC", jane.Address.State);
            // Without a DATE_OF_BIRTH the date stays null.
            Assert.Null(jane.DateOfBirth);
            Assert.Equal(GpxGenderCode.IndeterminateGender, kim.Gender);
            Assert.Equal(GpxATSICode.Other, kim.AtsiStatus);
            Assert.Equal("NT", kim.Address.State);
            Assert.Equal(new DateTime(1980, 5, 6), kim.DateOfBirth);
            // An id with no PATIENTS row gives null.
            Assert.Null(plugin.GetPatientDetails("399"));
            plugin.Close();
        }

        [Fact]
        public void GetAdverseReactionsLeavesOutDeletedRowsAndType7()
        {
            var created = new DateTime(2020, 1, 2);
            // Lower-case y marks this row active. Severity 2 maps to Moderate, SUB_REACTION fills
            // Description, and ALLERGY_DESCRIPTION fills DescriptionText.
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 401, ALLERGY_TYPE_ID = 1, REACTION = "Penicillin", SUB_REACTION = "Rash", ALLERGY_DESCRIPTION = "hives", SEVERITY = "2", CURRENT_FLAG = "y", CREATION_DATETIME = created });
            // An empty severity stays empty, and N marks the row inactive.
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 401, ALLERGY_TYPE_ID = 2, REACTION = "Peanut", SEVERITY = "", CURRENT_FLAG = "N", CREATION_DATETIME = created });
            // Rows with allergy type 7 are left out, whatever their other values.
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 401, ALLERGY_TYPE_ID = 7, REACTION = "Type seven", SEVERITY = "1", CREATION_DATETIME = created });
            // Rows with DEL_DATETIME set are left out.
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 401, ALLERGY_TYPE_ID = 1, REACTION = "Deleted", SEVERITY = "1", CREATION_DATETIME = created, DEL_DATETIME = created });
            var plugin = _db.Open();

            var reactions = plugin.GetAdverseReactions("401", MinDate).OrderBy(r => r.Reaction.Value).ToList();

            Assert.Equal(new[] { "Peanut", "Penicillin" }, reactions.Select(r => r.Reaction.Value));
            Assert.Equal(new[] { "", "Moderate" }, reactions.Select(r => r.Severity.Value));
            Assert.Equal(new[] { false, true }, reactions.Select(r => r.Active));
            Assert.Equal("Rash", reactions[1].Description.Value);
            Assert.Equal("hives", reactions[1].DescriptionText);
            Assert.Equal(created, reactions[1].EnteredDate);
            // The Penicillin reaction carries the allergy precaution type from GpxTerminology.
            Assert.Equal(GpxTerminology.PRECAUTION_TYPE_ALLERGY.Value, reactions[1].PrecautionType.Value);
            plugin.Close();
        }

        [Fact]
        public void ActiveIcpcTermsOfListedComponentsAreDiagnosesAndOthersProcedures()
        {
            // K86 001 is active, and its code row has component 07, so it is listed as a
            // diagnosis.
            Insert("TERM", new { ICPCCODE = "K86", TERMCODE = "001", STATUS = "A" }, "ICPC_2_CODE", new { ICPC_CODE = "K86", COMPONENT = "07" });
            // K86 009 is inactive and has no code row, and it ends up among the procedures.
            Insert("TERM", new { ICPCCODE = "K86", TERMCODE = "009", STATUS = "I" }, null, null);
            // K50 002 is active but has component 5, so it is listed as a procedure.
            Insert("TERM", new { ICPCCODE = "K50", TERMCODE = "002", STATUS = "A" }, "ICPC_2_CODE", new { ICPC_CODE = "K50", COMPONENT = "5" });
            var onset = new DateTime(2015, 3, 20);
            // PROBLEM_CODE joins ICPCCODE and TERMCODE with a space. Onset precision picks the
            // date parts: 0 keeps year, month and day; 1 drops the day; 2 keeps only the year; 3
            // gives no date at all, as the asserts below show.
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 501, PROBLEM_CODE = "K86 001", PROBLEM_TEXT = "Hypertension", COMMENTS = "stable", CURRENT_FLAG = "Y", ONSET_DATE = onset, ONSET_PRECISION = (short)0 });
            // A problem with an empty code counts as a diagnosis.
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 501, PROBLEM_CODE = "", PROBLEM_TEXT = "Free text", ONSET_DATE = onset, ONSET_PRECISION = (short)1 });
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 501, PROBLEM_CODE = "K50 002", PROBLEM_TEXT = "Procedure", ONSET_DATE = onset, ONSET_PRECISION = (short)2 });
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 501, PROBLEM_CODE = "K86 009", PROBLEM_TEXT = "Inactive term", ONSET_DATE = onset, ONSET_PRECISION = (short)3 });
            // The deleted row is left out, although its code would make it a diagnosis.
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 501, PROBLEM_CODE = "K86 001", PROBLEM_TEXT = "Deleted", DEL_DATETIME = onset });
            var plugin = _db.Open();

            var diagnoses = plugin.GetDiagnoses("501", MinDate).OrderBy(d => d.DiagnosisName.Value).ToList();
            var procedures = plugin.GetProcedures("501", MinDate).OrderBy(p => p.ProcedureName.Value).ToList();

            Assert.Equal(new[] { "Free text", "Hypertension" }, diagnoses.Select(d => d.DiagnosisName.Value));
            // Free text has precision 1, so its diagnosis date keeps year and month with a null
            // day.
            Assert.Equal(new int?[] { 2015, 3, null }, new[] { (int?)diagnoses[0].DiagnosisDate.Year, diagnoses[0].DiagnosisDate.Month, diagnoses[0].DiagnosisDate.Day });
            Assert.Equal(new int?[] { 2015, 3, 20 }, new[] { (int?)diagnoses[1].DiagnosisDate.Year, diagnoses[1].DiagnosisDate.Month, diagnoses[1].DiagnosisDate.Day });
            Assert.True(diagnoses[1].Active);
            Assert.Equal("stable", diagnoses[1].Comments);
            Assert.Equal(new[] { "Inactive term", "Procedure" }, procedures.Select(p => p.ProcedureName.Value));
            Assert.Equal("K50 002", procedures[1].ProcedureName.Code);
            // Inactive term has precision 3, so its procedure date is null.
            Assert.Null(procedures[0].ProcedureDate);
            // Procedure has precision 2, so only the year survives.
            Assert.Equal(new int?[] { 2015, null, null }, new[] { (int?)procedures[1].ProcedureDate.Year, procedures[1].ProcedureDate.Month, procedures[1].ProcedureDate.Day });
            plugin.Close();
        }

        private void Insert(string termTable, object term, string codeTable, object code)
        {
            // Writes the term row to the Icpc database. The code row follows only when codeTable
            // is not null.
            DatabaseFixture.Insert(_db.Db.IcpcConnection, termTable, term);
            if (codeTable != null)
                DatabaseFixture.Insert(_db.Db.IcpcConnection, codeTable, code);
        }

        [Fact]
        public void GetImmunisationsTakesTheAcirOrLocalCodeAndTheDoctorsName()
        {
            Doctor("DRI", "Ian", "Imm");
            // With ACIR_CODE present, the vaccine code is that code under terminology ACIR.
            // Without it, the local CODE is used under Not Specified.
            _db.Clinical("CRS_IMM_TYPE", new { IMM_TYPE_ID = 601, CODE = "LOC1", ACIR_CODE = "ACIR1", IMM_DESC = "Flu" });
            _db.Clinical("CRS_IMM_TYPE", new { IMM_TYPE_ID = 602, CODE = "LOC2", IMM_DESC = "Tetanus" });
            var given = new DateTime(2024, 4, 1, 9, 30, 0);
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 601, PATIENT_ID = 601, DOCTOR_CODE = "DRI", START_DATETIME = given });
            // DOCTOR_CODE has a trailing space yet still matches DRI, and SEQ 2 becomes the
            // Sequence string "2".
            _db.Clinical("CRS_ENC_SEGMENT_IMM", new { ENCOUNTER_ID = 601, IMM_TYPE_ID = 601, DOCTOR_CODE = "DRI ", BATCH = "B1", SEQ = 2, IMM_DATETIME = given, COMMENT = "left arm" });
            // DRX has no doctor row, so AdministeredBy comes back empty.
            _db.Clinical("CRS_ENC_SEGMENT_IMM", new { ENCOUNTER_ID = 601, IMM_TYPE_ID = 602, DOCTOR_CODE = "DRX", IMM_DATETIME = given });
            // The deleted row is left out, which leaves two immunisations.
            _db.Clinical("CRS_ENC_SEGMENT_IMM", new { ENCOUNTER_ID = 601, IMM_TYPE_ID = 602, IMM_DATETIME = given, DEL_DATETIME = given });
            var plugin = _db.Open();

            var immunisations = plugin.GetImmunisations("601", MinDate).OrderBy(i => i.Vaccine.Value).ToList();

            Assert.Equal(2, immunisations.Count);
            Assert.Equal(new[] { "ACIR1", "ACIR", "Flu", "Ian Imm", "B1", "2", "left arm" },
                         new[] { immunisations[0].Vaccine.Code, immunisations[0].Vaccine.TerminologyId, immunisations[0].Vaccine.Value, immunisations[0].AdministeredBy, immunisations[0].BatchCode, immunisations[0].Sequence, immunisations[0].Notes });
            Assert.Equal(given, immunisations[0].ImmunisationDate);
            Assert.Equal(new[] { "LOC2", "Not Specified", "" },
                         new[] { immunisations[1].Vaccine.Code, immunisations[1].Vaccine.TerminologyId, immunisations[1].AdministeredBy });
            plugin.Close();
        }

        [Fact]
        public void GetMedicationsTakesTheGenericNameFromMims()
        {
            // PRODUCTREFERENCEGUID is wrapped in braces, while the Mims MAPPING row is keyed
            // without them. The generic name still comes through, so the braces are stripped for
            // the lookup.
            _db.Clinical("CRS_PATIENT_DRUG", new { DRUG_ID = 701, PATIENT_ID = 701, SHORT_DESC = "Amoxil 500mg", DOSAGE_FULL_TEXT = "1 tds", NOTES = "with food", PRODUCTREFERENCEGUID = "{ABC-701}", CURRENT_FLAG = "Y", REPEATS = 1, QUANTITY = "20", DATE_FIRST_PRESCRIBED = new DateTime(2024, 2, 3) });
            // The reason comes from the problem linked through the encounter segment that holds
            // the drug: from CRS_ENC_SEGMENT_DRUG to CRS_ENC_SEGMENT, then PROBLEM_ID 70 to
            // CRS_PATIENT_PROBLEM.
            _db.Clinical("CRS_ENC_SEGMENT", new { ENCOUNTER_ID = 701, SEGMENT_ID = 1, PATIENT_ID = 701, PROBLEM_ID = 70 });
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PROBLEM_ID = 70, PATIENT_ID = 701, PROBLEM_TEXT = "Infection" });
            _db.Clinical("CRS_ENC_SEGMENT_DRUG", new { ENCOUNTER_ID = 701, SEGMENT_ID = 1, DRUG_ID = 701 });
            DatabaseFixture.Insert(_db.Db.MimsConnection, "MAPPING", new { PRODGUID = "ABC-701", GGPINAME = "amoxicillin" });
            var plugin = _db.Open();

            var medication = Assert.Single(plugin.GetMedications("701", MinDate));

            Assert.Equal(new[] { "Amoxil 500mg", "amoxicillin", "Infection", "1 tds", "with food", "20" },
                         new[] { medication.Drug.Value, medication.GenericName.Value, medication.Reason.Value, medication.Dose, medication.Instructions, medication.Quantity });
            // REPEATS comes back as a number, while QUANTITY stays the string "20".
            Assert.Equal(1, medication.Repeats);
            Assert.True(medication.Current);
            Assert.Equal(new DateTime(2024, 2, 3), medication.EnteredDate);
            plugin.Close();
        }

        [Fact]
        public void GetObservationsGivesOneObservationAMeasureGroup()
        {
            _db.Clinical("CRS_MEASURE_TYPE", new { MEASURE_TYPE_ID = 801, MEASURE_DESC = "BP" });
            _db.Clinical("CRS_MEASURE_TYPE", new { MEASURE_TYPE_ID = 802, MEASURE_DESC = "Weight" });
            var start = new DateTime(2024, 5, 1, 10, 0, 0);
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 801, PATIENT_ID = 801, START_DATETIME = start });
            // Both G1 measures form one observation with two items. G2 holds only a blank value
            // and yields an observation with no items.
            foreach (var measure in new[] { new { Type = 801, Group = "G1", Value = "120/80" }, new { Type = 802, Group = "G1", Value = "80" }, new { Type = 802, Group = "G2", Value = " " } })
                _db.Clinical("CRS_ENC_SEGMENT_MEASURE", new { ENCOUNTER_ID = 801, PATIENT_ID = 801, MEASURE_TYPE_ID = measure.Type, MEASURE_GROUP_ID = measure.Group, MEASURE_VALUE = measure.Value, MEASURE_TIME = start.AddMinutes(5) });
            var plugin = _db.Open();

            var observations = plugin.GetObservations("801", MinDate);

            Assert.Equal(2, observations.Count);
            // The observation date is the encounter's start date with the time removed.
            Assert.All(observations, o => Assert.Equal(start.Date, o.ObservationDate));
            var items = observations.Single(o => o.Items.Count > 0).Items.OrderBy(i => i.Name).ToList();
            Assert.Equal(new[] { "BP=120/80", "Weight=80" }, items.Select(i => i.Name + "=" + i.Value));
            // Items take the encounter start time, not MEASURE_TIME, which is five minutes later.
            Assert.Equal(start, items[0].ObservationDate);
            Assert.Empty(observations.Single(o => o.Items.Count == 0).Items);
            var manager = new GpxObservationManager();
            // With an empty code map, ExtractSpecificObservations adds no observation and returns
            // 0.
            Assert.Equal(0, CallaVik.ExtractSpecificObservations(manager, new Dictionary<GpxCode, List<GpxCode>>()));
            Assert.Empty(manager.Observations);
            plugin.Close();
        }

        [Fact]
        public void GetProviderNotesGivesNotesWithTheReasonForEncounter()
        {
            var start = new DateTime(2024, 6, 1, 11, 0, 0);
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 901, PATIENT_ID = 901, START_DATETIME = start });
            // The segment's RFE_CODE links to CRS_RFE_CODE, which supplies the note type.
            _db.Clinical("CRS_ENC_SEGMENT", new { ENCOUNTER_ID = 901, SEGMENT_ID = 1, PATIENT_ID = 901, RFE_CODE = "R901" });
            _db.Clinical("CRS_ENC_SEGMENT_NOTES", new { ENCOUNTER_ID = 901, SEGMENT_ID = 1, SECTION_NOTES = " Patient well " });
            _db.Clinical("CRS_RFE_CODE", new { RFE_CODE = "R901", RFE_DESC = "Check-up" });
            // Encounter 902 has no segment or notes, so it gives no note.
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 902, PATIENT_ID = 901, START_DATETIME = start });
            var plugin = _db.Open();

            var note = Assert.Single(plugin.GetProviderNotes("901", MinDate));

            // SECTION_NOTES comes back with its surrounding spaces trimmed.
            Assert.Equal("Patient well", note.Notes);
            // The note type is the reason description followed by "; ".
            Assert.Equal("Check-up; ", note.NoteType.Value);
            Assert.Equal(start, note.EnteredDate);
            plugin.Close();
        }

        [Fact]
        public void GetPathologyReportsReadsAResultWithoutAnEDocument()
        {
            Doctor("DRL", "Lou", "Lab");
            _db.Clinical("CRS_LABORATORY", new { LAB_ID = 1001, LAB_NAME = "City Lab" });
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 1001, PATIENT_ID = 1001, DOCTOR_CODE = "DRL", START_DATETIME = new DateTime(2024, 7, 1) });
            // The lab comes through LAB_ID, LabReference from PLACER_ORDER_NUMBER, and RequestDate
            // from SP_REF_LETTER_DATE. RequestedBy is the doctor on the referral's encounter.
            _db.Clinical("CRS_REFERRAL", new { REFERRAL_ID = 1001, ENCOUNTER_ID = 1001, SEGMENT_ID = 1, LAB_ID = 1001, SP_REF_LETTER_DATE = new DateTime(2024, 7, 1), PLACER_ORDER_NUMBER = "ORD1" });
            // The result hangs off the referral with no EDOC_ID, so there is no e-document body to
            // read.
            _db.Clinical("CRS_REF_RESULT", new { PATIENT_ID = 1001, REFERRAL_ID = 1001, DESCRIPTION = "FBC", LAST_NOTE = "Normal", SAVED_DATETIME = new DateTime(2024, 7, 3) });
            var plugin = _db.Open();

            var report = Assert.Single(plugin.GetPathologyReports("1001", MinDate));

            Assert.Equal(new[] { "FBC", "City Lab", "ORD1", "Lou Lab", "Normal" },
                         new[] { report.TestName, report.LabName, report.LabReference, report.RequestedBy, report.Comments });
            Assert.Equal(new DateTime(2024, 7, 3), report.ReportDate);
            Assert.Equal(new DateTime(2024, 7, 1), report.RequestDate);
            // ReportBody is null here, unlike the empty string that an e-document with an empty
            // body gives.
            Assert.Null(report.ReportBody);
            Assert.Empty(report.PathologyResults);
            plugin.Close();
        }

        [Fact]
        public void GetDocumentsDelayedListsTheFourKindsInOrder()
        {
            Doctor("DRD", "Dee", "Doc");
            var saved = new DateTime(2024, 8, 1);
            _db.Clinical("CRS_DOCUMENT_TYPE", new { DOCUMENT_TYPE = "L1101", DOCUMENT_CODE = "LET", DOCUMENT_NAME = "Letter" });
            // The patient document's author is USER_NAME, and its subject is DOCUMENT_DESCRIPTION.
            _db.Clinical("CRS_PATIENT_DOCUMENT", new { DOCUMENT_ID = 5, PATIENT_ID = 1101, USER_NAME = "reception", DOCUMENT_DESCRIPTION = "Discharge", DOCUMENT_BLOB_TYPE = "pdf", DOCUMENT_TYPE = "L1101", SAVED_DATETIME = saved });
            // The deleted patient document is left out of the list.
            _db.Clinical("CRS_PATIENT_DOCUMENT", new { DOCUMENT_ID = 6, PATIENT_ID = 1101, DEL_DATETIME = saved });
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = 1101, PATIENT_ID = 1101, DOCTOR_CODE = "DRD", START_DATETIME = saved });
            // The referral's subject is SUBJECT, its recipients come from ADDRESSBOOK_NAME, and
            // its name contains CLINICAL_NOTES.
            _db.Clinical("CRS_REFERRAL", new { REFERRAL_ID = 1101, ENCOUNTER_ID = 1101, SUBJECT = "Cardiology", ADDRESSBOOK_NAME = "Dr Heart", CLINICAL_NOTES = "Chest pain" });
            _db.Clinical("CRS_REF_DOCUMENT", new { REFERRAL_ID = 1101 });
            _db.Clinical("CRS_IMAGE_DOCUMENT", new { IMAGE_DOC_ID = 1101, PATIENT_ID = 1101, DOCTOR_CODE = "DRD", IMAGE_DESC = "X-ray" });
            // Image 7 belongs to image document 1101, whose doctor becomes the author and whose
            // IMAGE_DESC becomes the subject.
            _db.Clinical("CRS_IMAGE2", new { IMAGE_ID = 7, IMAGE_DOC_ID = 1101, SAVED_DATETIME = saved });
            _db.Clinical("CRS_EDOCUMENT", new { EDOC_ID = 9, PATIENT_ID = 1101, DOCTOR_CODE = "DRD", DOCUMENT_TYPE = 2, RESULT_TESTNAME = "Echo", SAVED_DATETIME = saved });
            // The type 1 e-document is not listed as a document; only type 9 of DOCUMENT_TYPE 2
            // appears.
            _db.Clinical("CRS_EDOCUMENT", new { EDOC_ID = 10, PATIENT_ID = 1101, DOCUMENT_TYPE = 1, RESULT_TESTNAME = "Type one" });
            var plugin = _db.Open();

            var documents = plugin.GetDocuments("1101", MinDate);

            // The order is fixed: patient documents, then referrals, images and e-documents.
            Assert.Equal(new[] { "PATIENT_DOCUMENT", "REFERRAL_document", "IMAGE", "EDOCUMENT" }, documents.Select(d => d.Description));
            Assert.Equal(new[] { "100Letter.pdf", "1101Chest pain", "7X-ray", "104Echo" }, documents.Select(d => d.DocumentName));
            Assert.Equal(new[] { "reception", "Dee Doc", "Dee Doc", "Dee Doc" }, documents.Select(d => d.Author));
            Assert.Equal(new[] { "Discharge", "Cardiology", "X-ray", "Echo" }, documents.Select(d => d.Subject));
            Assert.Equal("Dr Heart", documents[1].Recipients);
            Assert.All(documents, d => Assert.Equal(saved, d.DocumentDate));
            // With the default Open, the listing leaves every DocumentData null for
            // GetDocumentContent to fill.
            Assert.All(documents, d => Assert.Null(d.DocumentData));
            // Each DocumentId decodes to a DocumentIdentificator carrying the row id of its kind:
            // the document, referral, image or e-document id, together with the patient id.
            var ids = documents.Select(d => (DocumentIdentificator)GpxDocumentService.StringToObject(d.DocumentId)).ToList();
            Assert.Equal(new[] { 5, 1101, 7, 9 }, ids.Select(i => i.DocumentId));
            Assert.All(ids, i => Assert.Equal(1101, i.PatientId));
            // The e-document is marked as an HL7 attachment.
            Assert.Equal(AttachmenType.HL7, ids[3].AttachmenType);
            plugin.Close();
        }

        [Fact]
        public void NoPatientIdGivesNullAndAMinimumDateFilters()
        {
            // Adverse reactions are filtered on CREATION_DATETIME against the given date.
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 1201, ALLERGY_TYPE_ID = 1, REACTION = "Old", CREATION_DATETIME = new DateTime(2019, 1, 1) });
            _db.Clinical("CRS_PATIENT_ALLERGY", new { PATIENT_ID = 1201, ALLERGY_TYPE_ID = 1, REACTION = "New", CREATION_DATETIME = new DateTime(2023, 1, 1) });
            // The problem with no onset is dropped when a later date is given, but it is kept
            // under MinDate, which gives three diagnoses.
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 1201, PROBLEM_TEXT = "No onset" });
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 1201, PROBLEM_TEXT = "Old onset", ONSET_DATE = new DateTime(2019, 1, 1), ONSET_PRECISION = (short)0 });
            _db.Clinical("CRS_PATIENT_PROBLEM", new { PATIENT_ID = 1201, PROBLEM_TEXT = "New onset", ONSET_DATE = new DateTime(2023, 1, 1), ONSET_PRECISION = (short)0 });
            var plugin = _db.Open();
            var since = new DateTime(2021, 1, 1);

            Assert.Equal(new[] { "New" }, plugin.GetAdverseReactions("1201", since).Select(a => a.Reaction.Value));
            Assert.Equal(new[] { "New onset" }, plugin.GetDiagnoses("1201", since).Select(d => d.DiagnosisName.Value));
            Assert.Equal(3, plugin.GetDiagnoses("1201", MinDate).Count);
            // An empty id gives null patient details.
            Assert.Null(plugin.GetPatientDetails(""));
            // Every list getter returns null, not an empty list, when the patient id is null or
            // empty.
            foreach (var id in new[] { null, "" })
            {
                Assert.Null(plugin.GetAdverseReactions(id, MinDate));
                Assert.Null(plugin.GetDiagnoses(id, MinDate));
                Assert.Null(plugin.GetProcedures(id, MinDate));
                Assert.Null(plugin.GetImmunisations(id, MinDate));
                Assert.Null(plugin.GetMedications(id, MinDate));
                Assert.Null(plugin.GetObservations(id, MinDate));
                Assert.Null(plugin.GetPathologyReports(id, MinDate));
                Assert.Null(plugin.GetProviderNotes(id, MinDate));
                Assert.Null(plugin.GetDocuments(id, MinDate));
            }
            plugin.Close();
        }
    }
}
