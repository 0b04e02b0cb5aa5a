-- Seed of a server database for the examples and tests of the server-side services. The server
-- keeps every context in one database: LnnDB, AuthDB and WellDB all name the same file. This file
-- takes the DranerelContext tables from well.sql (the build runs sqlite3 in the project folder)
-- and adds the LnnContext and LicensingContext tables those services use, which empty.sql holds too.
-- Like well.sql it is at user_version 0: the WellDB changes bring it to the model's form.

.read Db/well.sql

BEGIN TRANSACTION;

.read Db/Shared/lnn_licensing.sql

COMMIT;
