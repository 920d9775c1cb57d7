using System;
using System.Collections.Generic;
using TELRINEX.Common.Interface;
using Xunit;

namespace ELNERIO.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ListenerRaisesOnePickPerMessageAndANewElementForAnExport()
        {
            Cad.NewDrawing();
            List<string> picks = new List<string>();
            List<LSEElement> elements = new List<LSEElement>();
            Action<string, LSEElement> onPick = (p, e) => picks.Add(p);
            Action<LSEElement> onElement = e => elements.Add(e);
            InterfaceListener.OnPointPicked += onPick;
            InterfaceListener.OnNewElement += onElement;
            try
            {
                Cad.Pick("1.5 2 3");
                Assert.True(Cad.Until(() => picks.Count == 1));
                Cad.Send("<Element type=\"section\" uuid=\"x33\" time=\"1\"><Geometry><PX>1 0 0</PX></Geometry></Element>", "3.3");
                Assert.True(Cad.Until(() => elements.Count == 1));
                Assert.Equal(3.3m, InterfaceListener.LSE_VERSION);
                Cad.Send("<Element type=\"cloudexport\" uuid=\"x34\" time=\"1\"><Export unit=\"meter\"/></Element>");
                Assert.True(Cad.Until(() => elements.Count == 2));
                System.Threading.Thread.Sleep(1000);
            }
            finally
            {
                InterfaceListener.OnPointPicked -= onPick;
                InterfaceListener.OnNewElement -= onElement;
            }
            Assert.Equal(new[] { "1.5 2 3" }, picks);
            Assert.Equal("1 0 0", elements[0].Geometry.PX.Value);
            Assert.Equal(3.4m, InterfaceListener.LSE_VERSION);
            Assert.Equal("meter", elements[1].Export.unit);
            Assert.Equal(2, elements.Count);
        }
    }
}
