CREATE TABLE "Admins"("Username" text PRIMARY KEY, "password" text);
CREATE TABLE "Attendences"("Id" INTEGER PRIMARY KEY, "Std_username" text, "Attendence1" text, "Date" datetime NOT NULL);
CREATE TABLE "Fees"("Id" INTEGER PRIMARY KEY, "Fee1" text, "Date" datetime NOT NULL, "Student_Username" text);
CREATE TABLE "Salaries"("Id" INTEGER PRIMARY KEY, "Salary1" text, "Date" datetime NOT NULL, "T_Username" text);
CREATE TABLE "Students"("Username" text PRIMARY KEY, "F_name" text, "L_name" text, "Password" text, "CPassword" text, "Class" text);
CREATE TABLE "T_Attendence"("Id" INTEGER PRIMARY KEY, "T_Username" text, "Attendence" text, "Date" datetime NOT NULL);
CREATE TABLE "Teachers"("Username" text PRIMARY KEY, "Fname" text, "Lname" text, "Password" text);
INSERT INTO "Admins" VALUES('Galdaren', 'ADMIN_PASSWORD');
