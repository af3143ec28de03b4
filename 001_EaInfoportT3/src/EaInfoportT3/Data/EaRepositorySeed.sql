-- A small EA repository for the start and the tests (PostgreSQL). The tables are created from
-- the RepositoryDbContext model (EaRepositorySchema.sql, or Database.EnsureCreated); this script fills them.
INSERT INTO t_package (package_id, name, parent_id, ea_guid, notes, tpos, iscontrolled, packageflags, version, createddate, modifieddate) VALUES
 (1, 'Model', 0, '{00000000-0000-0000-0000-000000000001}', 'Root of the model', 0, 0, '', '1.0', now(), now()),
 (2, 'Business', 1, '{00000000-0000-0000-0000-000000000002}', 'Business processes', 1, 0, '', '1.0', now(), now()),
 (3, 'Data', 1, '{00000000-0000-0000-0000-000000000003}', 'Data model', 2, 0, '', '1.0', now(), now());

INSERT INTO t_object (object_id, object_type, name, note, package_id, parentid, ea_guid, stereotype, pdata1, scope, status, version, phase, complexity, author, tpos, ntype, createddate, modifieddate) VALUES
 (1, 'Package', 'Business', '', 1, 0, '{00000000-0000-0000-0000-000000000002}', NULL, '2', 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 1, 0, now(), now()),
 (2, 'Package', 'Data', '', 1, 0, '{00000000-0000-0000-0000-000000000003}', NULL, '3', 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 2, 0, now(), now()),
 (3, 'Class', 'Customer', 'A person who buys goods', 3, 0, '{00000000-0000-0000-0000-000000000103}', 'entity', NULL, 'Public', 'Approved', '1.0', '1.0', '2', 'admin', 1, 0, now(), now()),
 (4, 'Class', 'Order', 'A request to buy goods', 3, 0, '{00000000-0000-0000-0000-000000000104}', 'entity', NULL, 'Public', 'Proposed', '1.0', '1.0', '2', 'admin', 2, 0, now(), now()),
 (5, 'Requirement', 'Customer login', 'A customer signs in before ordering', 2, 0, '{00000000-0000-0000-0000-000000000105}', NULL, NULL, 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 1, 0, now(), now()),
 (6, 'UseCase', 'Place order', 'The customer places an order', 2, 0, '{00000000-0000-0000-0000-000000000106}', NULL, NULL, 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 2, 0, now(), now()),
 (7, 'Actor', 'Clerk', 'Handles the orders', 2, 0, '{00000000-0000-0000-0000-000000000107}', NULL, NULL, 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 3, 0, now(), now());

INSERT INTO t_attribute (id, object_id, name, type, notes, scope, ea_guid, pos, "Default", stereotype) VALUES
 (1, 3, 'Name', 'string', 'Full name', 'Private', '{00000000-0000-0000-0000-000000000201}', 0, '', NULL),
 (2, 3, 'Email', 'string', 'Contact address', 'Private', '{00000000-0000-0000-0000-000000000202}', 1, '', NULL),
 (3, 4, 'Total', 'decimal', 'Sum of the order lines', 'Private', '{00000000-0000-0000-0000-000000000203}', 0, '0', NULL);

INSERT INTO t_operation (operationid, object_id, name, type, notes, scope, ea_guid, pos) VALUES
 (1, 3, 'GetName', 'string', 'Returns the full name', 'Public', '{00000000-0000-0000-0000-000000000301}', 0),
 (2, 4, 'AddLine', 'void', 'Adds an order line', 'Public', '{00000000-0000-0000-0000-000000000302}', 0);

INSERT INTO t_operationparams (operationid, name, type, "Default", kind, notes, pos) VALUES
 (2, 'quantity', 'int', '1', 'in', 'How many', 0);

INSERT INTO t_connector (connector_id, name, connector_type, start_object_id, end_object_id, notes, stereotype, ea_guid, direction) VALUES
 (1, 'places', 'Association', 3, 4, 'A customer places orders', NULL, '{00000000-0000-0000-0000-000000000401}', 'Source -> Destination'),
 (2, 'handles', 'UseCase', 7, 6, '', NULL, '{00000000-0000-0000-0000-000000000402}', 'Source -> Destination');

INSERT INTO t_objectproperties (propertyid, object_id, property, value, notes, ea_guid) VALUES
 (1, 3, 'Owner', 'Sales', 'Who owns the data', '{00000000-0000-0000-0000-000000000501}'),
 (2, 4, 'Retention', '10 years', '', '{00000000-0000-0000-0000-000000000502}');
INSERT INTO t_attributetag (propertyid, elementid, property, value, notes) VALUES (1, 2, 'Personal', 'true', '');
INSERT INTO t_operationtag (propertyid, elementid, property, value, notes) VALUES (1, 1, 'Cached', 'false', '');
INSERT INTO t_connectortag (propertyid, elementid, property, value, notes, ea_guid) VALUES (1, 1, 'Cardinality', '1..*', '', '{00000000-0000-0000-0000-000000000601}');

INSERT INTO t_objectconstraint (object_id, "Constraint", constrainttype, notes, status, weight) VALUES (3, 'Email is unique', 'Invariant', '', 'Approved', 1);
INSERT INTO t_attributeconstraints (id, object_id, "Constraint", type, notes) VALUES (2, 3, 'Contains @', 'Invariant', '');
INSERT INTO t_objectrequires (reqid, object_id, requirement, reqtype, status, priority, difficulty, stability, notes) VALUES (1, 3, 'Store the customer name', 'Functional', 'Approved', 'High', 'Low', 'High', '');
INSERT INTO t_objectrisks (object_id, risk, risktype, evalue, notes) VALUES (3, 'Data leak', 'Security', 3, 'Personal data');
INSERT INTO t_objectscenarios (object_id, scenario, scenariotype, evalue, notes, ea_guid, xmlcontent) VALUES (6, 'Order with one line', 'Basic Path', 0, '', '{00000000-0000-0000-0000-000000000801}',
 '<path><steps><step name="Customer picks a product" guid="{00000000-0000-0000-0000-000000000811}" level="1" uses="" useslist="" result="" state="" trigger="0" link=""/><step name="System adds the order line" guid="{00000000-0000-0000-0000-000000000812}" level="2" uses="" useslist="" result="Order saved" state="" trigger="0" link=""/></steps></path>');
INSERT INTO t_objecttests (object_id, test, testclass, testtype, status, runby, notes) VALUES (3, 'Create customer', 1, 'Standard', 'Pass', 'admin', '');
INSERT INTO t_objectproblems (object_id, problem, problemtype, status, priority, severity, problemnotes) VALUES (4, 'Total can be negative', 'Issue', 'New', 'High', 'Medium', '');
INSERT INTO t_objecteffort (object_id, effort, efforttype, evalue, notes) VALUES (3, 'Design', 'Hours', 8, '');
INSERT INTO t_objectfiles (object_id, filename, type, note, filedate) VALUES (3, 'customer.pdf', 'Local File', 'Specification', '');
INSERT INTO t_objectmetrics (object_id, metric, metrictype, evalue, notes) VALUES (3, 'Size', 'Count', 2, '');
INSERT INTO t_objectresource (object_id, resource, role, percentcomplete, notes) VALUES (3, 'admin', 'Analyst', 50, '');

INSERT INTO t_diagram (diagram_id, package_id, parentid, diagram_type, name, notes, ea_guid, stereotype, author, version, cx, cy, scale, orientation, tpos, createddate, modifieddate) VALUES
 (1, 3, 0, 'Logical', 'Domain model', 'Customers and orders', '{00000000-0000-0000-0000-000000000701}', NULL, 'admin', '1.0', 800, 600, 100, 'P', 0, now(), now());
INSERT INTO t_diagramobjects (instance_id, diagram_id, object_id, sequence, objectstyle, recttop, rectleft, rectright, rectbottom) VALUES (1, 1, 3, 1, '', -50, 50, 200, -150), (2, 1, 4, 2, '', -50, 300, 450, -150);
INSERT INTO t_diagramlinks (instance_id, diagramid, connectorid, hidden, path, style) VALUES (1, 1, 1, 0, '', '');

-- A process diagram: the use case in a lane of a pool, both drawn upright (VPartition=1).
INSERT INTO t_object (object_id, object_type, name, note, package_id, parentid, ea_guid, stereotype, pdata1, scope, status, version, phase, complexity, author, tpos, ntype, createddate, modifieddate) VALUES
 (8, 'ActivityPartition', 'Shop', 'The shop as a whole', 2, 0, '{00000000-0000-0000-0000-000000000108}', 'Pool', NULL, 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 4, 0, now(), now()),
 (9, 'ActivityPartition', 'Sales', 'Takes the orders', 2, 8, '{00000000-0000-0000-0000-000000000109}', 'Lane', NULL, 'Public', 'Proposed', '1.0', '1.0', '1', 'admin', 1, 0, now(), now());
INSERT INTO t_diagram (diagram_id, package_id, parentid, diagram_type, name, notes, ea_guid, stereotype, author, version, cx, cy, scale, orientation, tpos, createddate, modifieddate) VALUES
 (2, 2, 0, 'Activity', 'Order process', 'Who handles an order', '{00000000-0000-0000-0000-000000000702}', NULL, 'admin', '1.0', 800, 600, 100, 'P', 0, now(), now());
INSERT INTO t_diagramobjects (instance_id, diagram_id, object_id, sequence, objectstyle, recttop, rectleft, rectright, rectbottom) VALUES
 (3, 2, 8, 1, 'VPartition=1;', -50, 50, 450, -450), (4, 2, 9, 2, 'NSL=0;VPartition=1;', -80, 50, 250, -450), (5, 2, 6, 3, '', -150, 90, 210, -220);

INSERT INTO t_glossary (term, type, meaning) VALUES
 ('Customer', 'Business', 'A person or company that buys goods'),
 ('Order', 'Business', 'A request to deliver goods');

-- The rows above carry their ids (all below 100); the identity sequences continue from 100.
SELECT setval(pg_get_serial_sequence(t, c), 100)
FROM (VALUES ('t_package', 'package_id'), ('t_object', 'object_id'), ('t_attribute', 'id'), ('t_operation', 'operationid'),
             ('t_connector', 'connector_id'), ('t_objectproperties', 'propertyid'), ('t_attributetag', 'propertyid'),
             ('t_operationtag', 'propertyid'), ('t_connectortag', 'propertyid'), ('t_diagram', 'diagram_id'),
             ('t_diagramobjects', 'instance_id'), ('t_diagramlinks', 'instance_id'), ('t_objectrequires', 'reqid')) AS s(t, c);
