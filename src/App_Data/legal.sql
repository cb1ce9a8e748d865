CREATE TABLE lawyer (lawyer_id INTEGER PRIMARY KEY, lawyer_name nvarchar, lawyer_age nvarchar, lawyer_type nvarchar, address nvarchar, pass nvarchar);
CREATE TABLE client (client_id INTEGER PRIMARY KEY, client_name nvarchar, client_age nvarchar, lawyer_id int REFERENCES lawyer (lawyer_id), password nvarchar);
CREATE TABLE case1 (case_id INTEGER PRIMARY KEY, case_type nvarchar, case_status nvarchar, client_id int REFERENCES client (client_id) ON DELETE CASCADE);
CREATE TABLE hearing (hearing_id INTEGER PRIMARY KEY, hearing_date datetime, description nvarchar, case_id int REFERENCES case1 (case_id) ON DELETE CASCADE);
