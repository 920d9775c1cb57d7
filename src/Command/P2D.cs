/*
 * The command body is empty; running it only performs the base license check.
 */
namespace ELNERIO.Command
{
	class P2D : BCADCommand
	{
        protected override void _RunCommand()
        {
        }
    }
}
