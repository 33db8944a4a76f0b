/* Stand-in for the clinical system's clinical database: only the tables and columns that
   src/GpxServices.cs and src/GpxDocumentService.cs read. */
create table CRS_PATIENT_ALLERGY (PATIENT_ID integer, ALLERGY_TYPE_ID integer, REACTION varchar(100),
  SUB_REACTION varchar(100), ALLERGY_DESCRIPTION varchar(255), SEVERITY varchar(2), CURRENT_FLAG varchar(1),
  CREATION_DATETIME timestamp, DEL_DATETIME timestamp);
create table CRS_PATIENT_PROBLEM (PROBLEM_ID integer, PATIENT_ID integer, PROBLEM_CODE varchar(20),
  PROBLEM_TEXT varchar(255), COMMENTS varchar(255), CURRENT_FLAG varchar(1), ONSET_DATE timestamp,
  ONSET_PRECISION smallint, DEL_DATETIME timestamp);
create table CRS_ENCOUNTER (ENCOUNTER_ID integer, PATIENT_ID integer, DOCTOR_CODE varchar(10), START_DATETIME timestamp);
create table CRS_ENC_SEGMENT (ENCOUNTER_ID integer, SEGMENT_ID integer, PATIENT_ID integer, SEGMENT_TYPE varchar(10),
  RFE_CODE varchar(10), PROBLEM_ID integer);
create table CRS_ENC_SEGMENT_NOTES (ENCOUNTER_ID integer, SEGMENT_ID integer, SECTION_NOTES varchar(8000));
create table CRS_RFE_CODE (RFE_CODE varchar(10), RFE_DESC varchar(100));
create table CRS_ENC_SEGMENT_IMM (ENCOUNTER_ID integer, IMM_TYPE_ID integer, DOCTOR_CODE varchar(10), BATCH varchar(20),
  SEQ integer, IMM_DATETIME timestamp, COMMENT varchar(255), DEL_DATETIME timestamp);
create table CRS_IMM_TYPE (IMM_TYPE_ID integer, CODE varchar(10), ACIR_CODE varchar(10), IMM_DESC varchar(100),
  DESCRIPTION varchar(255));
create table CRS_PATIENT_DRUG (DRUG_ID integer, PATIENT_ID integer, SHORT_DESC varchar(100), DOSAGE_FULL_TEXT varchar(255),
  NOTES varchar(255), GGPIREFERENCEGUID varchar(40), PRODUCTREFERENCEGUID varchar(40), CURRENT_FLAG varchar(1),
  REPEATS integer, QUANTITY varchar(20), DATE_FIRST_PRESCRIBED timestamp, DEL_DATETIME timestamp);
create table CRS_ENC_SEGMENT_DRUG (ENCOUNTER_ID integer, SEGMENT_ID integer, DRUG_ID integer, EXPIRY_DATETIME timestamp);
create table CRS_MEASURE_TYPE (MEASURE_TYPE_ID integer, MEASURE_DESC varchar(100), MEASURE_LONG_DESC varchar(255));
create table CRS_ENC_SEGMENT_MEASURE (ENCOUNTER_ID integer, PATIENT_ID integer, EDOC_ID integer, MEASURE_TYPE_ID integer,
  MEASURE_GROUP_ID varchar(40), MEASURE_VALUE varchar(100), MEASURE_TIME timestamp);
create table CRS_LABORATORY (LAB_ID integer, LAB_NAME varchar(100));
create table CRS_REFERRAL (REFERRAL_ID integer, ENCOUNTER_ID integer, SEGMENT_ID integer, LAB_ID integer,
  SP_REF_LETTER_DATE timestamp, PLACER_ORDER_NUMBER varchar(40), SUBJECT varchar(255), ADDRESSBOOK_NAME varchar(100),
  CLINICAL_NOTES varchar(4000), ESEND_FILENAME varchar(255), DEL_DATETIME timestamp);
create table CRS_REF_DOCUMENT (REFERRAL_ID integer);
create table CRS_REF_RESULT (PATIENT_ID integer, REFERRAL_ID integer, EDOC_ID integer, DESCRIPTION varchar(255),
  LAST_NOTE varchar(4000), SAVED_DATETIME timestamp);
create table CRS_EDOCUMENT (EDOC_ID integer, PATIENT_ID integer, DOCTOR_CODE varchar(10), DOCUMENT_TYPE integer,
  DOCUMENT_SUB_TYPE varchar(20), RESULT_TESTNAME varchar(255), RESULT_HEADER varchar(4000), SAVED_DATETIME timestamp);
create table CRS_DOCUMENT_TYPE (DOCUMENT_TYPE varchar(10), DOCUMENT_CODE varchar(10), DOCUMENT_NAME varchar(100));
create table CRS_PATIENT_DOCUMENT (DOCUMENT_ID integer, PATIENT_ID integer, USER_NAME varchar(50),
  DOCUMENT_DESCRIPTION varchar(255), FILENAME varchar(255), DOCUMENT_BLOB_TYPE varchar(10), DOCUMENT_TYPE varchar(10),
  SAVED_DATETIME timestamp, DEL_DATETIME timestamp);
create table CRS_IMAGE_DOCUMENT (IMAGE_DOC_ID integer, PATIENT_ID integer, DOCTOR_CODE varchar(10), IMAGE_DESC varchar(255));
create table CRS_IMAGE2 (IMAGE_ID integer, IMAGE_DOC_ID integer, SAVED_DATETIME timestamp);
