-- The plainest rows that let the pages be used.

insert into castes (casteid, castename, parentid) values
    (1, 'OC', null), (2, 'BC', null), (3, 'SC', null), (4, 'ST', null),
    (5, 'BC-A', 2), (6, 'BC-B', 2), (7, 'BC-D', 2);
select setval('castes_casteid_seq', 100);

insert into courses (courseid, coursename, shortname, duration) values
    (1, 'B.Tech', 'BT', 4), (2, 'MBA', 'MB', 2);
select setval('courses_courseid_seq', 100);
insert into branches (branchid, courseid, branchname, shortname, code) values
    (1, 1, 'Computer Science and Engineering', 'CSE', '05'),
    (2, 1, 'Electronics and Communication Engineering', 'ECE', '04'),
    (3, 1, 'Mechanical Engineering', 'MECH', '03'),
    (4, 2, 'Master of Business Administration', 'MBA', 'E0');
select setval('branches_branchid_seq', 100);
insert into semesters (semesterid, courseid, semestername, semesterno) values
    (1, 1, 'I-I', 1), (2, 1, 'I-II', 2), (3, 1, 'II-I', 3), (4, 1, 'II-II', 4),
    (5, 1, 'III-I', 5), (6, 1, 'III-II', 6), (7, 1, 'IV-I', 7), (8, 1, 'IV-II', 8),
    (9, 2, 'I-I', 1), (10, 2, 'I-II', 2), (11, 2, 'II-I', 3), (12, 2, 'II-II', 4);
select setval('semesters_semesterid_seq', 100);

insert into seattypes (seattypeid, seattype, shortname) values
    (1, 'Convener', 'C'), (2, 'Management', 'M'), (3, 'Spot', 'S'), (4, 'Free', 'F'), (5, 'Double', 'D');
select setval('seattypes_seattypeid_seq', 100);

insert into locations (locationid, locationname, locationtype, parentid) values
    (1, 'Andhra Pradesh', 'S', 0), (2, 'Telangana', 'S', 0),
    (3, 'Guntur', 'D', 1), (4, 'Krishna', 'D', 1), (5, 'Hyderabad', 'D', 2),
    (6, 'Tenali', 'M', 3), (7, 'Mangalagiri', 'M', 3), (8, 'Vijayawada Rural', 'M', 4), (9, 'Secunderabad', 'M', 5),
    (10, 'Kolakaluru', 'V', 6), (11, 'Nuthakki', 'V', 7), (12, 'Gannavaram', 'V', 8), (13, 'Bowenpally', 'V', 9);
select setval('locations_locationid_seq', 100);

insert into hostels (hostelid, hostelname, hosteltype) values (1, 'Boys Hostel', 'B'), (2, 'Girls Hostel', 'G');
select setval('hostels_hostelid_seq', 100);
insert into hostelrooms (hostelid, roomno) values (1, 'B101'), (1, 'B102'), (2, 'G101'), (2, 'G102');

insert into screens (screenid, screenname, linkpage) values (1, 'New Admission', 'newadmission.aspx');
select setval('screens_screenid_seq', 100);

insert into certificates (cid, cname) values
    (1, 'SSC Marks Memo'), (2, 'Intermediate Marks Memo'), (3, 'Transfer Certificate'), (4, 'Study Certificates'),
    (5, 'EAMCET Rank Card'), (6, 'EAMCET Hall Ticket'), (7, 'Caste Certificate'), (8, 'Income Certificate');
select setval('certificates_cid_seq', 100);

-- Roll numbers and sections: three sections for the B.Tech CSE batches of this year and the four before.
insert into branchsections (courseid, branchid, batch, noofsections)
    select 1, 1, b, 3 from generate_series(extract(year from current_date)::int - 4, extract(year from current_date)::int) b;

-- ID cards
insert into colleges (collegename, address) values ('College of Engineering', 'Guntur');
insert into routes (routeid, routeno) values (1, 'R1'), (2, 'R2');
select setval('routes_routeid_seq', 100);
insert into halts (haltid, routeid, halt) values (1, 1, 'Tenali'), (2, 1, 'Mangalagiri'), (3, 2, 'Gannavaram');
select setval('halts_haltid_seq', 100);
insert into employees (employeecode, employeename, designation, branchid, dob, cellphone, bloodgroup, joinedyear) values
    ('E001', 'K. RAMESH', 'Professor', 1, '1975-04-10', '9848000001', 'B+', 2005),
    ('E002', 'P. LAKSHMI', 'Assistant Professor', 2, '1985-09-21', '9848000002', 'O+', 2012);

-- imports
insert into agents (agentid, agentname, agentcode) values (1, 'Direct', 'AG01');
select setval('agents_agentid_seq', 100);
