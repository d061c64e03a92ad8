/*
 * Fiscal printer frame class that passes the command name "opendrwr" to its PosnetFrame base.
 */
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.FiscalPrinter;
using Ellenia.Core.Gui.Model.FiscalMethods;
using Ellenia.Core.Gui.Model.FiscalMethods.Base;


namespace Ellenia.Core.Gui.FiscalPrinter
{
    public class Opendrwr : PosnetFrame
    {

    public Opendrwr() : base("opendrwr")
    {
    }     
    }
}
