-- What the program starts with: the shelter (its data is given in the configurator), the built-in
-- accounts, default settings, dictionaries and schemes.
INSERT INTO companies (name, type) VALUES (NULL, 0);

-- "<ellenia>" is the service account (emergency mode), "admin" the administrator; StartingActions
-- gives him every permission, and the configurator his password.
INSERT INTO users (symbol, name, type, isactive, internal) VALUES ('<ellenia>', 'Serwis', 0, true, true);
INSERT INTO users (symbol, name, type, isactive, internal) VALUES ('admin', 'Administrator', 0, true, true);

INSERT INTO settings (id, idcompany, value) VALUES
    (15, 0, '0'), (16, 0, '0'), (26, 0, '0'), (45, 0, '1'),
    (101, 0, '0'), (102, 0, '0'),
    (201, 0, '0'), (202, 0, '0'), (203, 0, 'BureauBlue'), (204, 0, '0'), (206, 0, '1'), (207, 0, '1'),
    (301, 0, '0'), (302, 0, 'COM1'), (303, 0, '9600'), (308, 0, '8'), (309, 0, '1'), (316, 0, '0'), (318, 0, '6001'),
    (403, 0, 'COM2');

INSERT INTO kinds (sequence, description) VALUES (1, 'Pies'), (2, 'Kot');
INSERT INTO sizes (sequence, description) VALUES (1, 'Mały'), (2, 'Średni'), (3, 'Duży');
INSERT INTO inputtypes (sequence, description, hascustomer) VALUES (1, 'Zwierzę znalezione', true), (2, 'Zwierzę oddane przez właściciela', true);
INSERT INTO outputtypes (sequence, description, hascustomer) VALUES (1, 'Adopcja', true), (2, 'Powrót do właściciela', true), (3, 'Zgon', false);

INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, idinputtype, quarantine)
    SELECT 1, 'Przyjęcie', 0, 'P', true, true, id, 14 FROM inputtypes WHERE sequence = 1;
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, idoutputtype, inspectionrequired)
    SELECT 2, 'Adopcja', 0, 'W', true, true, id, true FROM outputtypes WHERE sequence = 1;
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, notificationtype) VALUES
    (3, 'Zgłoszenie znalezienia', 2, 'ZZ', true, true, 1),
    (3, 'Zgłoszenie zaginięcia', 2, 'ZG', true, false, 2);
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, kind, isrequired, vaccines) VALUES
    (4, 'Szczepienie przeciw wściekliźnie', 0, 'S', true, true, 0, true, '');
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, curetype) VALUES
    (5, 'Leczenie', 0, 'L', true, true, 1),
    (5, 'Kastracja / sterylizacja', 0, 'K', true, false, 3);
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault) VALUES
    (6, 'Kontrola poadopcyjna', 0, 'KP', true, true);
INSERT INTO schemes (type, name, numbertype, numberprefix, isactive, isdefault, kind) VALUES
    (9, 'Spacer', 2, '', true, true, 0);
