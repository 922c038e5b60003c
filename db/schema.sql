-- The college admissions database (PostgreSQL). One schema for the whole program.

-- Castes: a category is a caste with no parent; its castes name it as their parent.
create table castes (
    casteid serial primary key,
    castename varchar(100) not null,
    parentid int references castes (casteid)
);

-- Courses, their branches and semesters.
create table courses (
    courseid serial primary key,
    coursename varchar(100) not null,
    shortname varchar(20) not null default '',
    duration int not null default 4          -- years
);
create table branches (
    branchid serial primary key,
    courseid int not null references courses,
    branchname varchar(100) not null,
    shortname varchar(20) not null default '',
    code varchar(10) not null default ''      -- used in roll numbers
);
create table semesters (
    semesterid serial primary key,
    courseid int not null references courses,
    semestername varchar(50) not null,
    semesterno int not null                   -- 1, 2, ... in the order of study
);

-- Seat types (convener, management ...).
create table seattypes (
    seattypeid serial primary key,
    seattype varchar(50) not null,
    shortname varchar(10) not null default ''
);

-- States (S), districts (D), mandals (M) and villages (V), each under the one above.
create table locations (
    locationid serial primary key,
    locationname varchar(100) not null,
    locationtype char(1) not null,
    parentid int not null default 0
);

-- Hostels and their rooms.
create table hostels (
    hostelid serial primary key,
    hostelname varchar(100) not null,
    hosteltype char(1) not null default 'B'   -- B boys, G girls
);
create table hostelrooms (
    hostelid int not null references hostels,
    roomno varchar(20) not null,
    primary key (hostelid, roomno)
);

-- Screens of the college system, by the page they link to.
create table screens (
    screenid serial primary key,
    screenname varchar(100) not null,
    linkpage varchar(200) not null
);

-- A student's personal data, as admitted.
create table students (
    studentid serial primary key,
    admissionno varchar(20) not null default '',
    studentname varchar(150) not null,
    surname varchar(100) not null default '',
    name varchar(100) not null default '',
    gender char(1) not null default 'M',
    bloodgroup varchar(10) not null default '',
    dob date,
    caste varchar(100) not null default '',
    category varchar(100) not null default '',
    categoryid int references castes (casteid),
    casteid int references castes (casteid),
    subcaste varchar(100) not null default '',
    nationality varchar(50) not null default '',
    religion varchar(50) not null default '',
    mothertongue varchar(50) not null default '',
    identificationmarks varchar(200) not null default '',
    entrancetype varchar(20) not null default '',
    eamcethallticketno varchar(30) not null default '',
    eamcetrank varchar(20) not null default '',
    doa date,
    seattypeid int references seattypes,
    admissionstatus char(1) not null default 'A',
    landlineno varchar(20) not null default '',
    mobileno varchar(20) not null default '',
    emailid varchar(100) not null default '',
    scholarship boolean not null default false,
    laststudied varchar(100) not null default '',
    distance int not null default 0,
    bankacno varchar(30) not null default '',
    rationcardno varchar(30) not null default '',
    aadharno varchar(20) not null default '',
    passportno varchar(20) not null default '',
    phc char(1) not null default 'N',
    hosteltype char(1) not null default 'N',
    hostelid int references hostels,
    roomno varchar(20) not null default '',
    outingwith char(1) not null default 'N',
    agentid int not null default 0,
    admissionsource char(1) not null default 'O',   -- O entered on the form, F imported from a sheet
    studentstatus char(1) not null default 'N',
    joinedbatch int,
    password varchar(20) not null default '',
    photo varchar(100) not null default '',
    createdby int not null default 0,
    createdon timestamp not null default now()
);

-- Where the student studies now: roll number, class, section and batch. Every student has a row.
create table tblrollnumbers (
    studentid int primary key references students on delete cascade,
    rollno varchar(20) unique,
    courseid int not null references courses,
    branchid int not null references branches,
    semesterid int not null references semesters,
    sectionid int not null default 1,
    batch int not null,
    studenttype char(1) not null default 'R'   -- R regular, L lateral, D detained
);

create table studentparents (
    studentid int primary key references students on delete cascade,
    fathername varchar(150) not null default '',
    fatheroccupation varchar(100) not null default '',
    fathermobileno varchar(20) not null default '',
    fatheremail varchar(100) not null default '',
    fatheraadharno varchar(20) not null default '',
    mothername varchar(150) not null default '',
    motheroccupation varchar(100) not null default '',
    mothermobileno varchar(20) not null default '',
    motheraadharno varchar(20) not null default '',
    guardianname varchar(150) not null default '',
    guardiancontactno varchar(20) not null default '',
    guardianaddress varchar(300) not null default '',
    annualincome numeric(12, 2) not null default 0
);

-- Permanent (pa) and correspondence (ac) addresses; ids point into locations (0 when typed in).
create table studentaddresses (
    studentid int primary key references students on delete cascade,
    padoorno varchar(50) not null default '', pastreet varchar(150) not null default '',
    pastateid int not null default 0, padistrictid int not null default 0,
    pamandalid int not null default 0, pavillageid int not null default 0,
    pastate varchar(100) not null default '', padistrict varchar(100) not null default '',
    pamandal varchar(100) not null default '', pavillage varchar(100) not null default '',
    papin varchar(10) not null default '',
    acdoorno varchar(50) not null default '', acstreet varchar(150) not null default '',
    acstateid int not null default 0, acdistrictid int not null default 0,
    acmandalid int not null default 0, acvillageid int not null default 0,
    acstate varchar(100) not null default '', acdistrict varchar(100) not null default '',
    acmandal varchar(100) not null default '', acvillage varchar(100) not null default '',
    acpin varchar(10) not null default '',
    permanentaddress varchar(600) not null default '',
    presentaddress varchar(600) not null default ''
);

-- Earlier study: SSC (tenth), intermediate, diploma and graduation.
create table studentacademics (
    studentid int primary key references students on delete cascade,
    sschtno varchar(30) not null default '', sscboard varchar(100) not null default '', sscyop int not null default 0,
    sscinstitution varchar(150) not null default '', ssctotalmarks int not null default 0,
    sscobtained numeric(8, 2) not null default 0, sscpercent numeric(6, 2) not null default 0,
    sscgradepoints numeric(5, 2) not null default 0, sscgradeletter varchar(5) not null default '',
    interhtno varchar(30) not null default '', interboard varchar(100) not null default '', interyop int not null default 0,
    interinstitution varchar(150) not null default '', intertotalmarks int not null default 0,
    interobtained numeric(8, 2) not null default 0, interpercent numeric(6, 2) not null default 0,
    intergradepoints numeric(5, 2) not null default 0, intergradeletter varchar(5) not null default '',
    dhtno varchar(30) not null default '', dboard varchar(100) not null default '', dyop int not null default 0,
    dinstitution varchar(150) not null default '', dtotalmarks int not null default 0,
    dobtained numeric(8, 2) not null default 0,
    ghtno varchar(30) not null default '', gboard varchar(100) not null default '', gyop int not null default 0,
    ginstitution varchar(150) not null default '', gtotalmarks int not null default 0,
    gobtained numeric(8, 2) not null default 0
);

-- Rejoin dates of students who come back after a detention (set on the rejoin date page).
create table rejoindates (
    studentid int primary key references students on delete cascade,
    rejoindate date not null
);

-- Transfers and certificates
-- A student who leaves: T transfer certificate, S short termed, P promoted.
create table studenttransfers (
    studentid int primary key references students on delete cascade,
    transfertype char(1) not null,
    dot date not null,
    remarks varchar(100) not null default ''
);
-- Certificates a student hands in (type S), and those of each student: O original, Z xerox, S scan.
create table certificates (
    cid serial primary key,
    cname varchar(100) not null,
    certificatetype char(1) not null default 'S',
    active boolean not null default true
);
create table studentcertificates (
    studentid int not null references students on delete cascade,
    cid int not null references certificates,
    originalzerox char(1) not null,
    dos timestamp,
    hallticketno varchar(20) not null default '-',
    filefullname varchar(200),                 -- scanned file under scannedfiles/
    primary key (studentid, cid)
);
-- Originals received (R) and returned (T); the last one is the present status.
create table certificatetransactions (
    serialno serial primary key,
    studentid int not null references students on delete cascade,
    cid int not null references certificates,
    transtype char(1) not null,
    dot timestamp not null
);
create view certificatestatus as
    select distinct on (studentid, cid) studentid, cid, transtype from certificatetransactions order by studentid, cid, serialno desc;

-- Roll numbers and sections
-- The number of sections of a branch for each batch (Section 1 is there without a row).
create table branchsections (
    courseid int not null references courses,
    branchid int not null references branches,
    batch int not null,
    noofsections int not null default 1,
    primary key (courseid, branchid, batch)
);

-- Detained students
-- A detention: the student, the semester and batch detained in and the reason (A attendance,
-- C credits, B both); promoting records the semester promoted to, the join date and the user.
create table detentions (
    detentionid serial primary key,
    studentid int not null references students on delete cascade,
    semesterid int not null references semesters,
    batch int not null,
    detainedby char(1) not null,
    detainedon date not null default current_date,
    promoted boolean not null default false,
    promotedto int references semesters,
    joindate date,
    promotedby int
);
create unique index detentions_open on detentions (studentid) where not promoted;

-- ID cards: the college, bus routes with their halts and the students who take them, employees.
create table colleges (
    collegeid serial primary key,
    collegename varchar(150) not null,
    address varchar(300) not null default ''
);
create table routes (
    routeid serial primary key,
    routeno varchar(20) not null
);
create table halts (
    haltid serial primary key,
    routeid int not null references routes,
    halt varchar(100) not null
);
create table studenttransport (
    studentid int primary key references students on delete cascade,
    haltid int not null references halts
);
create table employees (
    employeeid serial primary key,
    employeecode varchar(20) not null unique,
    employeename varchar(150) not null,
    designation varchar(100) not null default '',
    branchid int references branches,
    dob date,
    cellphone varchar(20) not null default '',
    bloodgroup varchar(10) not null default '',
    joinedyear int
);

-- imports
-- Agents who bring admissions; an import sheet names one by its code.
create table agents (
    agentid serial primary key,
    agentname varchar(100) not null,
    agentcode varchar(20) not null unique
);
