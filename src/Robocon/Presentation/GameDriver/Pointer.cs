/*
 * Pointer is a plain data holder that pairs a name with a PointerType and a
 * PointerDataRequirement. The factory methods fix the type to SCENE or POPUP. When no requirement
 * is passed, they set PointerDataRequirement.None, the same as the two-argument constructor.
 */
namespace BridaFen.Robocon.Presentation.GameDriver {
	public class Pointer {
		public string Name;

		public PointerType Type;

		/// <summary>
		/// The parameterless constructor leaves RequireID at the enum type's default value, while
		/// every other constructor and factory sets it explicitly.
		/// </summary>
		public PointerDataRequirement RequireID;

		public Pointer() { }

		public Pointer(string name, PointerType type) {
			this.Name = name;
			this.Type = type;
			this.RequireID = PointerDataRequirement.None;
		}

		public Pointer(string name, PointerType type, PointerDataRequirement requireID) {
			this.Name = name;
			this.Type = type;
			this.RequireID = requireID;
		}

		public static Pointer CreateScenePointer(string name) {
			Pointer pointer = new Pointer();
			pointer.Name = name;
			pointer.Type = PointerType.SCENE;
			pointer.RequireID = PointerDataRequirement.None;

			return pointer;
		}

		public static Pointer CreateScenePointer(string name, PointerDataRequirement requireID) {
			Pointer pointer = new Pointer();
			pointer.Name = name;
			pointer.Type = PointerType.SCENE;
			pointer.RequireID = requireID;

			return pointer;
		}

		public static Pointer CreatePopupPointer(string name) {
			Pointer pointer = new Pointer();
			pointer.Name = name;
			pointer.Type = PointerType.POPUP;
			pointer.RequireID = PointerDataRequirement.None;

			return pointer;
		}

		public static Pointer CreatePopupPointer(string name, PointerDataRequirement requireID) {
			Pointer pointer = new Pointer();
			pointer.Name = name;
			pointer.Type = PointerType.POPUP;
			pointer.RequireID = requireID;

			return pointer;
		}
	}
}
