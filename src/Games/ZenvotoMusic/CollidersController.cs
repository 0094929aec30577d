using System.Collections.Generic;
using UnityEngine;

namespace Games.ZenvotoMusic
{
	/// <summary>
	/// Hit zone of one lane: a 2D trigger that notes fall through. A note is hittable from its
	/// entry until its exit; a note that leaves the zone unhit raises OnNotePassed.
	/// </summary>
	public class CollidersController : MonoBehaviour
	{
		public delegate void Action();

		public static event Action OnNotePassed;

		// Notes in the zone, the first to enter first.
		private List<NoteController> notes = new List<NoteController>();

		private void OnTriggerEnter2D(Collider2D col)
		{
			NoteController note = col.GetComponent<NoteController>();
			if (note == null || notes.Contains(note))
				return;
			notes.Add(note);
			note.ActivateGlow();
		}

		private void OnTriggerExit2D(Collider2D col)
		{
			NoteController note = col.GetComponent<NoteController>();
			if (note == null || !notes.Remove(note))
				return;
			if (OnNotePassed != null)
				OnNotePassed();
		}

		public bool GetInZone()
		{
			// Notes destroyed while in the zone (a new round) leave no exit.
			notes.RemoveAll(n => n == null);
			return notes.Count > 0;
		}

		public ObjType GetObjType()
		{
			return notes[0].GetObjType();
		}

		/// <summary>
		/// Hands the hit note over and takes it out of the zone, so its exit in the moment before
		/// it is destroyed counts as no miss.
		/// </summary>
		public GameObject GetObject()
		{
			NoteController note = notes[0];
			notes.RemoveAt(0);
			return note.gameObject;
		}
	}
}
