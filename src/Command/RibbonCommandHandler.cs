/*
 * Routes ribbon button clicks. Each button's CommandParameter text is matched against a fixed set
 * of names, each mapped to a Commands method, and any other text is sent to the active document as
 * a command followed by a space. CanExecute returns true, so every button stays enabled.
 * Parameters that are not RibbonButton are ignored.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.Windows;
using ELNERIO.Command;
using ELNERIO.Clss;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using TELRINEX.Common.Logs;

using Autodesk.AutoCAD.Windows;

namespace ELNERIO.Command
{
    public class RibbonCommandHandler : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }
        public event EventHandler CanExecuteChanged;

        static List<String> LispCommands = Buttons.getLispCommands();
        public void Execute(object parameter)
        {

            if (parameter is RibbonButton)
            {
                RibbonButton rbn = parameter as RibbonButton;

                // The match is exact and case-sensitive. A null CommandParameter makes ToString
                // throw here.
                switch (rbn.CommandParameter.ToString())
                {
                    case "ObleRa_ACTIVATE":
                        Commands.ELNERIO_ACTIVE();
                        break;

                    case "ObleRa_DEACTIVATE":
                        Commands.ELNERIO_DEACTIVE();
                        break;

                    case "ObleRa_TRANSFER":
                        Commands.ELNERIO_OBLERA();
                        break;

                    case "ObleRa_CONNECT_OBLERA":
                        Commands.ELNERIO_CONNECT_OBLERA();
                        break;

                    case "ObleRa_LOCK_X":
                        Commands.ELNERIO_LOCK_X();
                        break;

                    case "ObleRa_LOCK_Y":
                        Commands.ELNERIO_LOCK_Y();
                        break;

                    case "ObleRa_LOCK_Z":
                        Commands.ELNERIO_LOCK_Z();
                        break;

                    case "ObleRa_SET_Z":
                        Commands.ELNERIO_SET_Z();
                        break;

                    case "ObleRa_P2D":
                        Commands.ELNERIO_P2D();
                        break;

                    case "ObleRa_P_XY_Z":
                        Commands.ELNERIO_P_XY_Z();
                        break;

                    case "ObleRa_LOCK_MODE":
                        Commands.ELNERIO_CONNECT_LOCK_MODE();
                        break;

                    case "ObleRa_FIX_MODE":
                        Commands.ELNERIO_CONNECT_FIX_MODE();
                        break;

                    case "ObleRa_CONNECT_MARKER":
                        Commands.ELNERIO_CONNECTMARKER();
                        break;

                    case "ObleRa_CREATE_MARKER":
                        Commands.ELNERIO_CREATEMARKER();
                        break;

                    case "ObleRa_CREATE_MODELLINE":
                        Commands.ELNERIO_CREATEMODELLINE();
                        break;

                    case "ObleRa_CREATE_MODELLINE_PROJECTION":
                        Commands.ELNERIO_CREATEMODELLINEPROJECTION();
                        break;

                    case "ObleRa_VIEWLOG":
                        Commands.ELNERIO_VIEWLOG();
                        break;

                    case "ObleRa_OPTIONS":
                        Commands.ELNERIO_OPTIONS();
                        break;
                                       
                    case "ObleRa_ABOUT":
                        Commands.ELNERIO_ABOUT();
                        break;
                                        
                    default:
                        // Unmatched text is sent as a command name, so "LINE" is sent as "LINE ".
                        // The document is activated and the text is not echoed.
                        Application.DocumentManager.MdiActiveDocument.SendStringToExecute(rbn.CommandParameter.ToString() + " ", true, false, false);
                        break;
                }
            }
        }
    }
}
