/* The warehouse plug-in's part of a practice database (Firebird 3), in its plainest working form:
   the tables the plug-in reads and writes, generator GEN_EDOKUMENT_ID, procedure GET_EDOKUMENT_RAND
   and the server-side file functions A_SetRoot, A_FileSave, A_FileAppend, A_FILELOAD, A_FileSize,
   A_FileExists, A_FileDelete, A_FileRename. The file functions keep each file's bytes in table A_FILE
   under its path relative to the root that A_SetRoot sets for the session; they return 0 (A_FileSize -1)
   when the root is not set or the file is missing. Run by scripts/firebird-medicus.sh. */

create table VERSION (VERSIONNUM integer, CONFIG varchar(100));
insert into VERSION (VERSIONNUM, CONFIG) values (1, 'eParafa');

create table KAR (IDPAC integer not null primary key, PRIJMENI varchar(60), JMENO varchar(60), RODCIS varchar(12));
create table UZIVATEL (IDUZI integer not null primary key, ZKRATKA varchar(3));
create table DEKURS (ID integer not null primary key, IDPAC integer, CAS timestamp default current_timestamp);

create table EDOKUMENT (
  ID integer not null primary key,
  TYP varchar(10),
  CAS timestamp,
  MODIFIED timestamp,
  FILENAME varchar(255),
  PATH varchar(1000),
  IDREC integer,
  IDPRAC integer,
  IDODD integer,
  IDPAC integer,
  SIGNATURE_INFO varchar(1000),
  TSA_INFO varchar(1000),
  RANDOM integer,
  VALID_TO timestamp,
  IDUZI integer);
create generator GEN_EDOKUMENT_ID;

create table EDOKUMENT_LOG (DOCID integer, CAS timestamp default current_timestamp);

create table A_FILE (PATH varchar(1000) not null, FILENAME varchar(255) not null, DATA blob sub_type binary);

set term ^;

create trigger EDOKUMENT_MODIFIED for EDOKUMENT before update as
begin
  new.MODIFIED = current_timestamp;
end^

create procedure GET_EDOKUMENT_RAND (IDDOK integer, IDPAC integer) returns (RESULT integer) as
begin
  RESULT = cast(rand() * 999999 as integer);
  while (exists(select 1 from EDOKUMENT where RANDOM = :RESULT)) do
    RESULT = cast(rand() * 999999 as integer);
  suspend;
end^

/* A folder is kept without separators at its ends and with '/' between its parts. */
create function A_DIR (PATH varchar(1000)) returns varchar(1000) as
begin
  return trim(both '/' from replace(coalesce(PATH, ''), '\', '/'));
end^

create function A_SetRoot (PATH varchar(1000)) returns integer as
begin
  if (trim(coalesce(PATH, '')) = '') then
    return 0;
  rdb$set_context('USER_SESSION', 'A_ROOT', PATH);
  return 1;
end^

create function A_FileExists (PATH varchar(1000), FILENAME varchar(255)) returns integer as
begin
  if (rdb$get_context('USER_SESSION', 'A_ROOT') is null) then
    return 0;
  if (exists(select 1 from A_FILE where PATH = A_DIR(:PATH) and FILENAME = :FILENAME)) then
    return 1;
  return 0;
end^

create function A_FileSave (PATH varchar(1000), FILENAME varchar(255), DATA blob sub_type binary) returns integer as
begin
  if (rdb$get_context('USER_SESSION', 'A_ROOT') is null) then
    return 0;
  delete from A_FILE where PATH = A_DIR(:PATH) and FILENAME = :FILENAME;
  insert into A_FILE (PATH, FILENAME, DATA) values (A_DIR(:PATH), :FILENAME, :DATA);
  return 1;
end^

create function A_FileAppend (PATH varchar(1000), FILENAME varchar(255), DATA blob sub_type binary) returns integer as
begin
  if (A_FileExists(PATH, FILENAME) = 0) then
    return 0;
  update A_FILE set DATA = coalesce(DATA, cast('' as blob sub_type binary)) || :DATA where PATH = A_DIR(:PATH) and FILENAME = :FILENAME;
  return 1;
end^

create function A_FILELOAD (PATH varchar(1000), FILENAME varchar(255)) returns blob sub_type binary as
begin
  if (rdb$get_context('USER_SESSION', 'A_ROOT') is null) then
    return null;
  return (select DATA from A_FILE where PATH = A_DIR(:PATH) and FILENAME = :FILENAME);
end^

create function A_FileSize (PATH varchar(1000), FILENAME varchar(255)) returns bigint as
begin
  if (A_FileExists(PATH, FILENAME) = 0) then
    return -1;
  return (select coalesce(octet_length(DATA), 0) from A_FILE where PATH = A_DIR(:PATH) and FILENAME = :FILENAME);
end^

create function A_FileDelete (PATH varchar(1000), FILENAME varchar(255)) returns integer as
begin
  if (A_FileExists(PATH, FILENAME) = 0) then
    return 0;
  delete from A_FILE where PATH = A_DIR(:PATH) and FILENAME = :FILENAME;
  return 1;
end^

create function A_FileRename (SRCPATH varchar(1000), SRCFILENAME varchar(255), DSTPATH varchar(1000), DSTFILENAME varchar(255)) returns integer as
begin
  if (A_FileExists(SRCPATH, SRCFILENAME) = 0 or A_FileExists(DSTPATH, DSTFILENAME) = 1) then
    return 0;
  update A_FILE set PATH = A_DIR(:DSTPATH), FILENAME = :DSTFILENAME where PATH = A_DIR(:SRCPATH) and FILENAME = :SRCFILENAME;
  return 1;
end^

set term ;^
commit;
