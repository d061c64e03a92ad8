-- Tables of the program. Ids are serial; a 0 in a reference column means "none", so the columns
-- that take it carry no foreign key.
CREATE TABLE companies (
    id serial PRIMARY KEY,
    name varchar(200),
    symbol varchar(50),
    nip varchar(20),
    phone varchar(50),
    firstname varchar(100),
    email varchar(100),
    bankname varchar(100),
    bankaccount varchar(50),
    type int NOT NULL DEFAULT 0,
    street varchar(200),
    postcode varchar(10),
    city varchar(100),
    commune varchar(100),
    voivodoship varchar(100)
);

CREATE TABLE users (
    id serial PRIMARY KEY,
    symbol varchar(50) NOT NULL,
    name varchar(200),
    password varchar(200),
    permissions text,
    points text,
    type int NOT NULL DEFAULT 0,
    isactive boolean NOT NULL DEFAULT true,
    isblocked boolean NOT NULL DEFAULT false,
    internal boolean NOT NULL DEFAULT false
);

CREATE TABLE customers (
    id serial PRIMARY KEY,
    idcompany int NOT NULL DEFAULT 0,
    type int NOT NULL DEFAULT 1,
    status int NOT NULL DEFAULT 0,
    name varchar(200),
    phone varchar(50),
    email varchar(100),
    doctype varchar(50),
    docnumber varchar(50),
    pesel varchar(11),
    nip varchar(20),
    info text,
    street varchar(200),
    postcode varchar(10),
    city varchar(100),
    commune varchar(100),
    voivodoship varchar(100),
    giodoinputdate timestamp,
    giodoinputuser varchar(50)
);

CREATE TABLE settings (
    id int NOT NULL,
    idcompany int NOT NULL DEFAULT 0,
    value text,
    PRIMARY KEY (id, idcompany)
);

CREATE TABLE eventslog (
    id serial PRIMARY KEY,
    idcompany int NOT NULL,
    date timestamp NOT NULL,
    username varchar(50),
    description text
);

CREATE TABLE schedules (
    id serial PRIMARY KEY,
    idcompany int NOT NULL,
    actionid int NOT NULL DEFAULT 0,
    actiondate timestamp NOT NULL,
    date timestamp NOT NULL,
    description text,
    filter varchar(100),
    idcontract int,
    executiondate timestamp
);

CREATE TABLE documents (
    iddocument serial PRIMARY KEY,
    type varchar(10) NOT NULL DEFAULT 'docx',
    title varchar(120) NOT NULL,
    data bytea
);

CREATE TABLE inputtypes (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200), hascustomer boolean NOT NULL DEFAULT false);
CREATE TABLE outputtypes (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200), hascustomer boolean NOT NULL DEFAULT false);

CREATE TABLE schemes (
    id serial PRIMARY KEY,
    type int NOT NULL,
    idcompany int NOT NULL DEFAULT 0,
    name varchar(200),
    numbertype int NOT NULL DEFAULT 0,
    numberprefix varchar(20),
    numberminlength int NOT NULL DEFAULT 0,
    isactive boolean NOT NULL DEFAULT true,
    isdefault boolean NOT NULL DEFAULT false,
    idinputtype int,
    quarantine int,
    quarantinemargin int,
    idoutputtype int,
    inspectionrequired boolean,
    notificationtype int,
    kind int,
    isrequired boolean,
    vaccines text,
    curetype int,
    doctype int
);

CREATE TABLE schemetemplates (
    idscheme int NOT NULL REFERENCES schemes (id) ON DELETE CASCADE,
    name varchar(200) NOT NULL,
    copies int NOT NULL DEFAULT 1,
    ischecked boolean NOT NULL DEFAULT false
);

CREATE TABLE colours (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE conditions (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE parameters (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE regions (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE sizes (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE cleaningproducts (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE preferences (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE kinds (id serial PRIMARY KEY, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE races (id serial PRIMARY KEY, idkind int REFERENCES kinds (id) ON DELETE CASCADE, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE boxes (id serial PRIMARY KEY, idcompany int NOT NULL DEFAULT 0, sector varchar(50), number varchar(50), description varchar(200));
CREATE TABLE vaccines (id serial PRIMARY KEY, symbol varchar(50), description varchar(200), validity int NOT NULL DEFAULT 0);
CREATE TABLE communes (id serial PRIMARY KEY, shortname varchar(200), contractdate timestamp, idcustomer int NOT NULL DEFAULT 0);
CREATE TABLE reports (id serial PRIMARY KEY, kind int NOT NULL, name varchar(200), template varchar(200), description text);

CREATE TABLE animals (
    id serial PRIMARY KEY,
    status int NOT NULL DEFAULT 0,
    chipno varchar(50),
    name varchar(200),
    idbox int NOT NULL DEFAULT 0,
    idkind int NOT NULL DEFAULT 0,
    idrace int,
    idregion int,
    idcommune int,
    idcolour int,
    idparameter int,
    idsize int,
    idpicture int,
    idpicture2 int,
    idcondition int,
    sex int NOT NULL DEFAULT 0,
    dateofbirth timestamp,
    weight numeric(18,3),
    description text,
    note text,
    castration timestamp,
    deworming timestamp,
    preferences text,
    parameter1 text,
    parameter2 text,
    parameter3 text,
    parameter4 text,
    parameter5 text,
    mark int NOT NULL DEFAULT 0
);
CREATE INDEX animals_chipno ON animals (chipno);

CREATE TABLE pictures (
    idpicture serial PRIMARY KEY,
    idanimal int NOT NULL DEFAULT 0,
    body bytea
);

CREATE TABLE events (
    id serial PRIMARY KEY,
    eventtype int NOT NULL,
    idcompany int NOT NULL,
    iduser int NOT NULL DEFAULT 0,
    idanimal int REFERENCES animals (id),
    idschema int,
    number varchar(60),
    date timestamp NOT NULL,
    time timestamp,
    balance numeric(18,2) NOT NULL DEFAULT 0,
    description text,
    regdescription text,
    iduser1 int,
    iduser2 int,
    idinputtype int,
    idcommune int,
    quarantine timestamp,
    syncdate timestamp,
    idcustomer int,
    idoutputtype int,
    inspectiontype int,
    inspectiondate timestamp,
    remarks text,
    animaladdress text,
    idnotificationtype int,
    idvaccine int,
    validdate timestamp,
    serieandnumber varchar(100),
    curetype int,
    diagnosis text,
    idoutput int,
    result int,
    nextinspectiontype int,
    nextinspectiondate timestamp,
    walktype int,
    weight numeric(18,3),
    idbox int,
    idprevbox int
);
CREATE INDEX events_idanimal ON events (idanimal);
CREATE INDEX events_number ON events (idcompany, number);

CREATE TABLE cureitems (id serial PRIMARY KEY, idcure int REFERENCES events (id) ON DELETE CASCADE);

CREATE TABLE eventdocuments (
    idevent int NOT NULL,
    iddocument int NOT NULL,
    PRIMARY KEY (idevent, iddocument)
);

CREATE TABLE sanitizations (
    id serial PRIMARY KEY,
    idcompany int NOT NULL,
    idbox int NOT NULL DEFAULT 0,
    iduser int NOT NULL DEFAULT 0,
    date timestamp NOT NULL,
    cleaningproducts text,
    remarks text
);

CREATE TABLE stores (id serial PRIMARY KEY, idcompany int NOT NULL DEFAULT 0, sequence int NOT NULL DEFAULT 0, description varchar(200));
CREATE TABLE categories (
    id serial PRIMARY KEY,
    idstore int REFERENCES stores (id) ON DELETE CASCADE,
    idparent int REFERENCES categories (id),
    description varchar(200),
    sequence int NOT NULL DEFAULT 0,
    unit int NOT NULL DEFAULT 0,
    sort int NOT NULL DEFAULT 0
);
CREATE TABLE storeitems (
    id serial PRIMARY KEY,
    idstore int NOT NULL,
    idcategory int NOT NULL DEFAULT 0,
    status int NOT NULL DEFAULT 0,
    description varchar(200),
    moredescription varchar(200),
    barcode varchar(50),
    unit int NOT NULL DEFAULT 0,
    quantity numeric(18,3) NOT NULL DEFAULT 0,
    price numeric(18,2) NOT NULL DEFAULT 0,
    minquantity numeric(18,3),
    mark int NOT NULL DEFAULT 0
);
CREATE TABLE receipts (
    id serial PRIMARY KEY,
    idcompany int NOT NULL,
    idstore int NOT NULL,
    iduser int NOT NULL DEFAULT 0,
    idschema int NOT NULL DEFAULT 0,
    type int NOT NULL DEFAULT 0,
    number varchar(60),
    date timestamp NOT NULL,
    time timestamp,
    externalno varchar(100),
    description text,
    total numeric(18,2) NOT NULL DEFAULT 0
);
CREATE TABLE receiptitems (
    id serial PRIMARY KEY,
    idreceipt int REFERENCES receipts (id) ON DELETE CASCADE,
    idstoreitem int REFERENCES storeitems (id),
    unit int NOT NULL DEFAULT 0,
    quantity numeric(18,3) NOT NULL DEFAULT 1,
    price numeric(18,2) NOT NULL DEFAULT 0
);
CREATE TABLE receiptdocuments (
    idreceipt int NOT NULL,
    iddocument int NOT NULL,
    PRIMARY KEY (idreceipt, iddocument)
);
