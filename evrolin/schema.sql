-- The database of evrolin: tables for DemkoSelvolixContext and seed data.
-- psql -h localhost -U evrolin -d demko_selvolix -f schema.sql

CREATE TABLE "Employees" (
    "Id" serial PRIMARY KEY,
    "Login" text NOT NULL UNIQUE,
    "Password" text NOT NULL
);

CREATE TABLE "FClients" (
    "Code" text PRIMARY KEY,
    "Name" text NOT NULL,
    "Passport" text NOT NULL,
    "Birthday" date NOT NULL,
    "Address" text NOT NULL,
    "Email" text NOT NULL,
    "Password" text NOT NULL
);

CREATE TABLE "UrClients" (
    "Code" text PRIMARY KEY,
    "Name" text NOT NULL,
    "Inn" text NOT NULL,
    "Pc" text NOT NULL,
    "Bik" text NOT NULL,
    "FioRuk" text NOT NULL,
    "FioKontakt" text NOT NULL,
    "PhoneKontakt" text NOT NULL,
    "Adress" text NOT NULL,
    "Email" text NOT NULL,
    "Password" text NOT NULL
);

-- A client is a physical person (CodeFClient) or a legal one (CodeUrClient); the other code is null.
CREATE TABLE "Clients" (
    "Id" serial PRIMARY KEY,
    "UrOrNo" boolean NOT NULL,
    "CodeFClient" text REFERENCES "FClients" ("Code"),
    "CodeUrClient" text REFERENCES "UrClients" ("Code"),
    "ClientCode" text NOT NULL UNIQUE
);

CREATE TABLE "Services" (
    "Id" serial PRIMARY KEY,
    "Name" text NOT NULL
);

CREATE TABLE "Orders" (
    "Id" integer PRIMARY KEY,
    "OrderNumber" text NOT NULL,
    "CreatedAt" timestamp without time zone NOT NULL,
    "ClientCode" text NOT NULL REFERENCES "Clients" ("ClientCode"),
    "Status" text NOT NULL,
    "Orederclosetime" timestamp without time zone,
    "Prokattime" integer NOT NULL,
    "EmployeeId" integer NOT NULL REFERENCES "Employees" ("Id")
);

CREATE TABLE "OrderServices" (
    "OrderId" integer NOT NULL REFERENCES "Orders" ("Id"),
    "ServiceId" integer NOT NULL REFERENCES "Services" ("Id"),
    PRIMARY KEY ("OrderId", "ServiceId")
);

INSERT INTO "Employees" ("Login", "Password") VALUES ('manager', 'manager');

INSERT INTO "Services" ("Name") VALUES
    ('Прокат оборудования'),
    ('Доставка'),
    ('Консультация');

INSERT INTO "FClients" VALUES
    ('F001', 'Иванов Иван Иванович', '4510 123456', '1990-05-14', 'г. Москва, ул. Ленина, 1', 'ivanov@mail.ru', 'ivanov');
INSERT INTO "UrClients" VALUES
    ('U001', 'ООО Ромашка', '7701234567', '770101001', '044525225', 'Петров Петр Петрович',
     'Сидорова Анна Сергеевна', '+79001234567', 'г. Москва, ул. Мира, 5', 'info@romashka.ru', 'romashka');
INSERT INTO "Clients" ("UrOrNo", "CodeFClient", "CodeUrClient", "ClientCode") VALUES
    (false, 'F001', NULL, 'F001'),
    (true, NULL, 'U001', 'U001');
