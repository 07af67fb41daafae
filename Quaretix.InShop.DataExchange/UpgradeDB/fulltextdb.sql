/*
	fulltextdb.sql - full-text catalogues and indexes of the shop database, run by
	InshopInstaller.RunInstall after objectsdb.sql. The core tables have no full-text index.
*/
