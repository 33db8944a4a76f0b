/* Stand-in for the clinical system's MIMS database: only what src/GpxServices.cs reads. */
create table MAPPING (PRODGUID varchar(40), GGPINAME varchar(255));
