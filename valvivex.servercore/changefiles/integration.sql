-- Change file of the integration module's schema, version 1: the tables of it that the server core
-- reads (MedicusHelper counts their rows when an AIS is subscribed). servercore.sh makes
-- ROOT/bin/integration-1/integration.pg of it; the schema updater runs the commands in each AIS database.
CREATE TABLE manifest (property TEXT, value TEXT);
INSERT INTO manifest VALUES ('version', '1');
CREATE TABLE commands (version INTEGER, command TEXT);
INSERT INTO commands VALUES (1, 'CREATE TABLE integration.doctor (id integer PRIMARY KEY)');
INSERT INTO commands VALUES (1, 'CREATE TABLE integration.patient (id integer PRIMARY KEY)');
INSERT INTO commands VALUES (1, 'CREATE TABLE integration.workplace (id integer PRIMARY KEY)');
