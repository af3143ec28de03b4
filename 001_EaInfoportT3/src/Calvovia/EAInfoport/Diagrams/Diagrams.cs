/*
 * Declares two internal enums of diagram type names, where only the DB enum has a None value.
 */
namespace Calvovia.EAInfoport.Diagrams
{
	internal enum DiagramTypesDB
	{
		None,
		Logical,
		Statechart,
		Collaboration,
		Sequence
	}

	internal enum DiagramTypesFace
	{
		Class,
		StateMachine,
		Communication,
		Interaction
	}
}
