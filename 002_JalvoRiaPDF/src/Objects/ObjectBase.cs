/*
 * Copies each non-private instance field of the object's runtime type onto the same-named field of
 * another object by reflection. Fields the target lacks are skipped, and reference values are
 * assigned as they are.
 */
using System.Reflection;

namespace JalvoRia.PDF.Objects {
	public class ObjectBase {
		public virtual void CloneTo(ObjectBase obj) {
			foreach(FieldInfo fsrc in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) {
				if(fsrc.IsPrivate) continue;
				FieldInfo fdst = obj.GetType().GetField(fsrc.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if(fdst != null) {
					object v = fsrc.GetValue(this);
					fdst.SetValue(obj, v);
				}
			}
		}
	}
}
