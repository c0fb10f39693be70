/*
 * Holds rows that pair a GARVEREN member type, profile or grade with its SDS2 counterpart. The
 * member-type pair raises no change notifications. The profile and grade pairs notify only when
 * their SDS2 value actually changes, so a bound view refreshes just the SDS2 side.
 */
using GARVEREN.Services;
using System.ComponentModel;

namespace GARVEREN.App.Models
{
    public class GarverenAndSds2MemberType
    {
        /// <summary>
        /// Both sides start as empty strings rather than null.
        /// </summary>
        public string GarverenMemberType { get; set; } = string.Empty;
        public string Sds2MemberType { get; set; } = string.Empty;
    }

    public class GarverenAndSds2Profile : INotifyPropertyChanged
    {
        public string GarverenProfile { get; set; } = string.Empty;
        string _sds2Profile = string.Empty;
        public string Sds2Profile 
        { 
            get=>_sds2Profile;
            set 
            { 
                // Assigning the same text again raises no PropertyChanged, which avoids redundant
                // refreshes.
                if(value == _sds2Profile) return;
                _sds2Profile = value; 
                RaisePropertyChanged(nameof(Sds2Profile));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Only Sds2Grade notifies; GarverenGrade is set once, like GarverenProfile.
    /// </summary>
    public class GarverenAndSds2Grade : INotifyPropertyChanged
    {
        public string GarverenGrade { get; set; } = string.Empty;
        string _sds2Grade = string.Empty;
        public string Sds2Grade
        {
            get => _sds2Grade;
            set
            {
                if (value == _sds2Grade) return;
                _sds2Grade = value;
                RaisePropertyChanged(nameof(Sds2Grade));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
