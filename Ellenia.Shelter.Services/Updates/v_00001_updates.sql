-- The record of the applied update scripts; its first row is this script's own.
CREATE TABLE updates (
    idupdate varchar(100) NOT NULL PRIMARY KEY,
    date timestamp NOT NULL,
    appversion varchar(50),
    command text
);
