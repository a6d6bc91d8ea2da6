/*
 * A carousel of GamerPilot items whose constructor passes the pilot list and the start index
 * straight to the base Carousel.
 */
using System.Collections.Generic;

using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerPilotCarousel : BridaFen.Robocon.App.Common.Carousel<GamerPilot> {
        //==============================================================
        // Constructors
        //==============================================================
        public GamerPilotCarousel( List<GamerPilot> pilots, int i ) : base( pilots, i ) { }
    }
}
