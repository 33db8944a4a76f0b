/* Stand-in for the clinical system's patients/office database: only the tables and columns that
   src/GpxServices.cs reads. */
create table PATIENTS (PATIENT_ID integer, TITLE varchar(20), GIVEN_NAME varchar(50), FAMILY_NAME varchar(50),
  DATE_OF_BIRTH date, GENDER varchar(1), ATSI varchar(10), EMAIL_ADDRESS varchar(100), HOME_PHONE varchar(20),
  WORK_PHONE varchar(20), MOBILE_PHONE varchar(20), HOME_ADDRESS_LINE_1 varchar(100), HOME_ADDRESS_LINE_2 varchar(100),
  HOME_SUBURB_TOWN varchar(50), HOME_POSTCODE varchar(10));
create table TREATING_DOCTORS (DOCTOR_CODE varchar(10), TITLE varchar(20), GIVEN_NAME varchar(50),
  FAMILY_NAME varchar(50), PRESCRIBER_NO varchar(20), EMAIL varchar(100));
create table TREATING_DOCTOR_LOCATIONS (DOCTOR_CODE varchar(10), CLINIC_CODE varchar(10), PROVIDER_NUMBER varchar(20));
create table CLINICS (CLINIC_CODE varchar(10), PHONE_NUMBER_1 varchar(20), PHONE_NUMBER_2 varchar(20),
  PHONE_NUMBER_3 varchar(20), FAX_NUMBER varchar(20), ADDRESS_LINE_1 varchar(100), ADDRESS_LINE_2 varchar(100),
  SUBURB_TOWN varchar(50), POSTCODE varchar(10));
