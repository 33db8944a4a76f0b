/* Stand-in for the clinical system's ICPC database: only what src/GpxServices.cs reads. */
create table TERM (ICPCCODE varchar(10), TERMCODE varchar(10), STATUS varchar(1));
create table ICPC_2_CODE (ICPC_CODE varchar(10), COMPONENT varchar(2));
