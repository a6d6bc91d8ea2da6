/*
 * Event model holding a list of gamer pilots. It counts as empty for a null or zero-length list.
 * SetModel stores the list reference and raises the change event.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotListModel : MonoEventModel<GamerPilotListModel> {
	    private List<GamerPilot> _pilots;

	    public override bool IsEmpty {
		get {
		    return (this._pilots == null || this._pilots.Count == 0);
		}
	    }

		public List<GamerPilot> Pilots{ 
			get{ return _pilots; }
		}
	    /// <summary>
	    /// 自機のパイロットのリスト情報をセットする。
	    /// </summary>
	    /// <param name="pilots">自機のパイロットのリスト情報。</param>
	    public void SetModel(List<GamerPilot> pilots) {
		// The caller's list is stored as is, so later changes to it show through Pilots without a
		// new event.
		this._pilots = pilots;
		this.RaiseEvent(this);
	    }
	}
}
