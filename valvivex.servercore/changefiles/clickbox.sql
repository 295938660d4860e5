-- Change file of the clickbox module's schema, version 1: the one table of it that the server core
-- reads (MedicusHelper counts its rows when an AIS is subscribed). servercore.sh makes
-- ROOT/bin/clickbox-1/clickbox.pg of it; the schema updater runs the commands in each AIS database.
CREATE TABLE manifest (property TEXT, value TEXT);
INSERT INTO manifest VALUES ('version', '1');
CREATE TABLE commands (version INTEGER, command TEXT);
INSERT INTO commands VALUES (1, 'CREATE TABLE clickbox.institutions (id integer PRIMARY KEY)');
