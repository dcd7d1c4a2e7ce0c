/*
 * Holds a login and password as serializable config properties, and notifies listeners through
 * per-field callbacks and PropertyChanged each time either is set.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Container.Services.Config;

namespace BelnoBex {
	[DataContract(Namespace = "")]
	public class BelnoBexConfigProps : ConfigProps {
		public Action LoginChanged;
		public Action PasswordChanged;

		[DataMember]
		public string Login {
			get { return login; }
			set {
				login = value;
				// Fires on every assignment, even when the value is unchanged, and before the
				// PropertyChanged notification.
				if (LoginChanged is Action) LoginChanged();
				RaisePropertyChanged("Login");
			}
		}
		[DataMember]
		public string Password {
			get { return password; }
			set {
				password = value;
				if (PasswordChanged is Action) PasswordChanged();
				RaisePropertyChanged("Password");
			}
		}

		public override event PropertyChangedEventHandler PropertyChanged;
		public override void RaisePropertyChanged(string propName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		/// <summary>
		/// Start empty, so the getters return non-null until null is assigned.
		/// </summary>
		private string login = string.Empty;
		private string password = string.Empty;
	}
}
