-- Stand-in for chkpass (see chkpass.control): the type as plain text.
CREATE DOMAIN chkpass AS text;
