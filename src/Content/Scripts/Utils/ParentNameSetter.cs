/*
 * Declares a component with no members, so attaching it adds no behavior.
 */
using UnityEngine;

namespace Content.Scripts.Utils
{
	public class ParentNameSetter : MonoBehaviour
	{
	}
}
