/*
 * Holds the logged-in user's profile, their contacts and a photo cache. One static Current
 * instance is shared, and assigning a different instance raises OnCurrentChanged. IsAvailable is
 * true only when Current exists and has a profile.
 */
using JalbeBex;
using Soomla.Profile;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project.Social
{
    public class SocialData
    {
        public static event Action OnCurrentChanged;

        private static SocialData _current = null;
        public static SocialData Current
        {
            get
            {
                return _current;
            }
            set
            {
                // Compares references, so assigning the same instance again raises no event.
                // Assigning null is allowed and does raise the event.
                if (_current != value)
                {
                    _current = value;
                    Debug.Log("SocialData.Current changed");
                    if (OnCurrentChanged != null) OnCurrentChanged();
                }
            }
        }

        public static bool IsAvailable()
        {
            return (_current != null && _current.Profile != null);
        }

        public Provider Provider
        {
            get 
            { 
                // Throws a NullReferenceException when the profile is null; check IsValid first.
                return _profile.Provider; 
            }
        }

        /// <summary>
        /// Clears the photos and contacts but keeps the profile.
        /// </summary>
        public void Reset()
        {
            _photos.Clear();
            _contacts.Clear();
        }

        public bool IsValid
        {
            get { return _profile != null; }
        }

        private UserProfile _profile;
        public UserProfile Profile
        {
            get { return _profile; }
        }

        private List<UserProfile> _contacts = new List<UserProfile>();
        public UserProfile[] Contacts
        {
            // Returns a new array on each read, so changes to the array do not reach the stored
            // list.
            get { return _contacts.ToArray(); }
            // The setter copies the given elements into the stored list; a null value makes
            // AddRange throw.
            set { _contacts.Clear(); _contacts.AddRange(value); }
        }

        public string[] GetProfileIds(bool includeUser)
        {
            var result = new List<string>();
            // The user comes first, followed by the contacts in stored order. For example, user
            // "u" with contacts "a" and "b" gives ["u","a","b"].
            if(includeUser) result.Add(_profile.ProfileId);
            foreach (var contact in _contacts)
            {
                result.Add(contact.ProfileId);
            }
            return result.ToArray();
        }

        public UserProfile GetProfileById(string profileId)
        {
            if (profileId == _profile.ProfileId) return _profile;
            // Returns null when neither the user nor any contact matches.
            return _contacts.Find(l => l.ProfileId == profileId);
        }

        private WebTextureCache _photos = new WebTextureCache();
        public WebTextureCache Photos
        {
            get { return _photos; }
        }

        public SocialData(UserProfile profile)
        {
            // The profile may be null; IsValid and IsAvailable report that case.
            _profile = profile;
        }
    }

}
