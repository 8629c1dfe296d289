-- Symbol database (FormIniz.cartellaSimbCE). start.sh makes dati/simboli.sdf from this script.
-- Column order matters: the program reads "select *" by ordinal.
-- parametri: LINE "penType#tratto", TEXT "fontDescr#altezza",
--            AREA "codice_camp#campitura#codice_bordo#bordo", POINT "simbolo#paramSimb#fileName#dimensione"
-- colore: "A R G B".
CREATE TABLE LINE (codice_linea nvarchar(10) PRIMARY KEY, denominazione nvarchar(80), parametri nvarchar(100), colore nvarchar(16));
CREATE TABLE TEXT (codice_testo nvarchar(10) PRIMARY KEY, denominazione nvarchar(80), parametri nvarchar(200), colore nvarchar(16));
CREATE TABLE AREA (codice_area nvarchar(10) PRIMARY KEY, denominazione nvarchar(80), parametri nvarchar(100), colore nvarchar(16));
CREATE TABLE POINT (codice_punto nvarchar(10) PRIMARY KEY, denominazione nvarchar(80), parametri nvarchar(100), colore nvarchar(16));
CREATE TABLE CLASSI (codice nvarchar(2) PRIMARY KEY, nome nvarchar(40));

INSERT INTO LINE VALUES ('1L000CI', 'curva di livello intermedia', '1#1 / 0.13', '255 160 90 40');
INSERT INTO LINE VALUES ('1L000CD', 'curva di livello direttrice', '1#2 / 0.25', '255 160 90 40');
INSERT INTO LINE VALUES ('1L000II', 'curva intermedia incerta', '1#1 / 0.13', '255 160 90 40');
INSERT INTO LINE VALUES ('1L000DI', 'curva direttrice incerta', '1#2 / 0.25', '255 160 90 40');
INSERT INTO LINE VALUES ('5L000MU', 'muro', '1#2 / 0.25', '255 0 0 0');
INSERT INTO LINE VALUES ('5L000SI', 'strada', '1#3 / 0.35', '255 60 60 60');
INSERT INTO LINE VALUES ('5L000SE', 'sentiero', '33#6,3,2/ 0.2', '255 220 0 0');
INSERT INTO LINE VALUES ('5L001SE', 'sentiero segnato', '33#6,3,2/ 0.2', '255 220 0 0');
INSERT INTO LINE VALUES ('5L002SE', 'traccia GPS', '1#2 / 0.2', '255 0 0 255');
INSERT INTO LINE VALUES ('5L003SE', 'sentiero allineato', '33#6,3,2/ 0.2', '255 200 0 120');
INSERT INTO LINE VALUES ('5L004SE', 'traccia GPS allineata', '1#2 / 0.2', '255 0 120 255');
INSERT INTO LINE VALUES ('6L000LE', 'limite amministrativo', '43#8,4,1/ 0.13', '255 120 0 120');

INSERT INTO TEXT VALUES ('2T000TO', 'toponimo', '[Font: Name=DejaVu Sans, Size=8, Units=3, GdiCharSet=0, GdiVerticalFont=False]#8', '255 0 0 0');
INSERT INTO TEXT VALUES ('1T000QU', 'quota', '[Font: Name=DejaVu Sans, Size=6, Units=3, GdiCharSet=0, GdiVerticalFont=False]#6', '255 160 90 40');

INSERT INTO AREA VALUES ('1A000GH', 'ghiacciaio', '0# #1#1 / 0.13', '255 0 150 255');
INSERT INTO AREA VALUES ('1A000IS', 'ghiaione', '1#2,3,1,8,45/#1#1 / 0.13', '255 120 120 120');
INSERT INTO AREA VALUES ('1A000RO', 'roccia', '2#3,3,1,45,8/#1#1 / 0.13', '255 90 90 90');
INSERT INTO AREA VALUES ('4A000AF', 'affioramento', '0# #1#1 / 0.13', '255 140 140 140');
INSERT INTO AREA VALUES ('4A000BA', 'terreno nudo', '0# #5#4,2,1/ 0.13', '255 160 120 60');
INSERT INTO AREA VALUES ('4A000BO', 'bosco', '0# #5#4,2,1/ 0.13', '255 0 140 0');
INSERT INTO AREA VALUES ('4A000ED', 'edificio', '0# #1#1 / 0.13', '255 0 0 0');
INSERT INTO AREA VALUES ('4A000SM', 'limite area', '0# #1#1 / 0.13', '255 0 0 0');

INSERT INTO POINT VALUES ('5P000WP', 'waypoint', '5#16,16/#waypoint.png#100', '');
INSERT INTO POINT VALUES ('3P000AL', 'albero isolato', '1# # #100', '');
INSERT INTO POINT VALUES ('3P000QU', 'punto quotato', '62#1,8,8/# #100', '');
INSERT INTO POINT VALUES ('1P000QS', 'quota stereo terreno', '62#1,8,8/# #100', '');
INSERT INTO POINT VALUES ('2P000CH', 'chiesa', '1# # #100', '');

INSERT INTO CLASSI VALUES ('1', 'orografia');
INSERT INTO CLASSI VALUES ('2', 'toponomastica');
INSERT INTO CLASSI VALUES ('3', 'punti notevoli');
INSERT INTO CLASSI VALUES ('4', 'vegetazione e uso del suolo');
INSERT INTO CLASSI VALUES ('5', 'viabilita e sentieri');
INSERT INTO CLASSI VALUES ('6', 'limiti amministrativi');
INSERT INTO CLASSI VALUES ('7', 'idrografia');
INSERT INTO CLASSI VALUES ('8', 'edifici');
INSERT INTO CLASSI VALUES ('9', 'servizi');
