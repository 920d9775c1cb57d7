/*
 * The command body is empty; running it only performs the base license check.
 */
namespace ELNERIO.Command
{
	class LOCK_X : BCADCommand
	{
        protected override void _RunCommand()
        {
        }
    }
}
