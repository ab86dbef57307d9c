/*
 * Declares a MonoBehaviour in the LANRIDOR namespace with no members.
 */
using UnityEngine;

namespace LANRIDOR {
	public class LANRIDORMenu : MonoBehaviour {
		
	}
}
