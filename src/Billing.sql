CREATE TABLE FixedChargesSetup (
    FixChgSuKey INTEGER PRIMARY KEY,
    Frequency TEXT NOT NULL,
    BilledThroughDate1 TEXT, BilledThroughDate2 TEXT, BilledThroughDate3 TEXT, BilledThroughDate4 TEXT,
    BilledThroughDate5 TEXT, BilledThroughDate6 TEXT, BilledThroughDate7 TEXT, BilledThroughDate8 TEXT,
    BilledThroughDate9 TEXT, BilledThroughDate10 TEXT, BilledThroughDate11 TEXT, BilledThroughDate12 TEXT
);
CREATE TABLE Account (
    AccountKey INTEGER PRIMARY KEY,
    FixedChargesFrequency TEXT NOT NULL
);
CREATE TABLE ServiceOption (
    ServiceOptionKey INTEGER PRIMARY KEY,
    FixedChargesFrequency TEXT NOT NULL
);
