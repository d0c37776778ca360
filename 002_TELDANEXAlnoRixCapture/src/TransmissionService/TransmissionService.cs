using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TELDANEX.AlnoRix.Capture.TransmissionService
{
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DataContract(Name = "FileTransmissionMessage", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
	public class FileTransmissionMessage : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private byte[] BufferField;

		[OptionalField]
		private bool DoMd5CheckField;

		[OptionalField]
		private string ExMessageField;

		[OptionalField]
		private TransmissionFileInfo FileInfoField;

		[OptionalField]
		private string FileNameField;

		[OptionalField]
		private long FileSizeField;

		[OptionalField]
		private string Md5CodeField;

		[OptionalField]
		private long OffsetField;

		[OptionalField]
		private TransmissionPosition PositionField;

		[OptionalField]
		private int TransmissionLengthField;

		[OptionalField]
		private TransmissionState TransmissionStateField;

		[OptionalField]
		private TransmissionType TransmissionTypeField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}

		[DataMember]
		public byte[] Buffer
		{
			get
			{
				return this.BufferField;
			}
			set
			{
				if (!object.ReferenceEquals(this.BufferField, value))
				{
					this.BufferField = value;
					this.RaisePropertyChanged("Buffer");
				}
			}
		}

		[DataMember]
		public bool DoMd5Check
		{
			get
			{
				return this.DoMd5CheckField;
			}
			set
			{
				if (!this.DoMd5CheckField.Equals(value))
				{
					this.DoMd5CheckField = value;
					this.RaisePropertyChanged("DoMd5Check");
				}
			}
		}

		[DataMember]
		public string ExMessage
		{
			get
			{
				return this.ExMessageField;
			}
			set
			{
				if (!object.ReferenceEquals(this.ExMessageField, value))
				{
					this.ExMessageField = value;
					this.RaisePropertyChanged("ExMessage");
				}
			}
		}

		[DataMember]
		public TransmissionFileInfo FileInfo
		{
			get
			{
				return this.FileInfoField;
			}
			set
			{
				if (!object.ReferenceEquals(this.FileInfoField, value))
				{
					this.FileInfoField = value;
					this.RaisePropertyChanged("FileInfo");
				}
			}
		}

		[DataMember]
		public string FileName
		{
			get
			{
				return this.FileNameField;
			}
			set
			{
				if (!object.ReferenceEquals(this.FileNameField, value))
				{
					this.FileNameField = value;
					this.RaisePropertyChanged("FileName");
				}
			}
		}

		[DataMember]
		public long FileSize
		{
			get
			{
				return this.FileSizeField;
			}
			set
			{
				if (!this.FileSizeField.Equals(value))
				{
					this.FileSizeField = value;
					this.RaisePropertyChanged("FileSize");
				}
			}
		}

		[DataMember]
		public string Md5Code
		{
			get
			{
				return this.Md5CodeField;
			}
			set
			{
				if (!object.ReferenceEquals(this.Md5CodeField, value))
				{
					this.Md5CodeField = value;
					this.RaisePropertyChanged("Md5Code");
				}
			}
		}

		[DataMember]
		public long Offset
		{
			get
			{
				return this.OffsetField;
			}
			set
			{
				if (!this.OffsetField.Equals(value))
				{
					this.OffsetField = value;
					this.RaisePropertyChanged("Offset");
				}
			}
		}

		[DataMember]
		public TransmissionPosition Position
		{
			get
			{
				return this.PositionField;
			}
			set
			{
				if (!this.PositionField.Equals(value))
				{
					this.PositionField = value;
					this.RaisePropertyChanged("Position");
				}
			}
		}

		[DataMember]
		public int TransmissionLength
		{
			get
			{
				return this.TransmissionLengthField;
			}
			set
			{
				if (!this.TransmissionLengthField.Equals(value))
				{
					this.TransmissionLengthField = value;
					this.RaisePropertyChanged("TransmissionLength");
				}
			}
		}

		[DataMember]
		public TransmissionState TransmissionState
		{
			get
			{
				return this.TransmissionStateField;
			}
			set
			{
				if (!this.TransmissionStateField.Equals(value))
				{
					this.TransmissionStateField = value;
					this.RaisePropertyChanged("TransmissionState");
				}
			}
		}

		[DataMember]
		public TransmissionType TransmissionType
		{
			get
			{
				return this.TransmissionTypeField;
			}
			set
			{
				if (!this.TransmissionTypeField.Equals(value))
				{
					this.TransmissionTypeField = value;
					this.RaisePropertyChanged("TransmissionType");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
			if (propertyChangedEvent != null)
			{
				propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DataContract(Name = "TransmissionFileInfo", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
	public class TransmissionFileInfo : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private string BackupNoField;

		[OptionalField]
		private string JobIdField;

		[OptionalField]
		private string ProfileKeyField;

		[OptionalField]
		private TransmissionFileType TypeField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}

		[DataMember]
		public string BackupNo
		{
			get
			{
				return this.BackupNoField;
			}
			set
			{
				if (!object.ReferenceEquals(this.BackupNoField, value))
				{
					this.BackupNoField = value;
					this.RaisePropertyChanged("BackupNo");
				}
			}
		}

		[DataMember]
		public string JobId
		{
			get
			{
				return this.JobIdField;
			}
			set
			{
				if (!object.ReferenceEquals(this.JobIdField, value))
				{
					this.JobIdField = value;
					this.RaisePropertyChanged("JobId");
				}
			}
		}

		[DataMember]
		public string ProfileKey
		{
			get
			{
				return this.ProfileKeyField;
			}
			set
			{
				if (!object.ReferenceEquals(this.ProfileKeyField, value))
				{
					this.ProfileKeyField = value;
					this.RaisePropertyChanged("ProfileKey");
				}
			}
		}

		[DataMember]
		public TransmissionFileType Type
		{
			get
			{
				return this.TypeField;
			}
			set
			{
				if (!this.TypeField.Equals(value))
				{
					this.TypeField = value;
					this.RaisePropertyChanged("Type");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
			if (propertyChangedEvent != null)
			{
				propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DataContract(Name = "TransmissionAuthorization", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
	public class TransmissionAuthorization : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private string CheckIDField;

		[OptionalField]
		private string DocumentTypeProfileXmlNameField;

		[OptionalField]
		private string JobIDField;

		[OptionalField]
		private TransmissionPosition PositionField;

		[OptionalField]
		private string RequestIDField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}

		[DataMember]
		public string CheckID
		{
			get
			{
				return this.CheckIDField;
			}
			set
			{
				if (!object.ReferenceEquals(this.CheckIDField, value))
				{
					this.CheckIDField = value;
					this.RaisePropertyChanged("CheckID");
				}
			}
		}

		[DataMember]
		public string DocumentTypeProfileXmlName
		{
			get
			{
				return this.DocumentTypeProfileXmlNameField;
			}
			set
			{
				if (!object.ReferenceEquals(this.DocumentTypeProfileXmlNameField, value))
				{
					this.DocumentTypeProfileXmlNameField = value;
					this.RaisePropertyChanged("DocumentTypeProfileXmlName");
				}
			}
		}

		[DataMember]
		public string JobID
		{
			get
			{
				return this.JobIDField;
			}
			set
			{
				if (!object.ReferenceEquals(this.JobIDField, value))
				{
					this.JobIDField = value;
					this.RaisePropertyChanged("JobID");
				}
			}
		}

		[DataMember]
		public TransmissionPosition Position
		{
			get
			{
				return this.PositionField;
			}
			set
			{
				if (!this.PositionField.Equals(value))
				{
					this.PositionField = value;
					this.RaisePropertyChanged("Position");
				}
			}
		}

		[DataMember]
		public string RequestID
		{
			get
			{
				return this.RequestIDField;
			}
			set
			{
				if (!object.ReferenceEquals(this.RequestIDField, value))
				{
					this.RequestIDField = value;
					this.RaisePropertyChanged("RequestID");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
			if (propertyChangedEvent != null)
			{
				propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DataContract(Name = "FileInfoCheckMessage", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
	public class FileInfoCheckMessage : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private TransmissionFileInfo FileInfoField;

		[OptionalField]
		private string FileNameField;

		[OptionalField]
		private string Md5CodeField;

		[OptionalField]
		private TransmissionPosition PositionField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}

		[DataMember]
		public TransmissionFileInfo FileInfo
		{
			get
			{
				return this.FileInfoField;
			}
			set
			{
				if (!object.ReferenceEquals(this.FileInfoField, value))
				{
					this.FileInfoField = value;
					this.RaisePropertyChanged("FileInfo");
				}
			}
		}

		[DataMember]
		public string FileName
		{
			get
			{
				return this.FileNameField;
			}
			set
			{
				if (!object.ReferenceEquals(this.FileNameField, value))
				{
					this.FileNameField = value;
					this.RaisePropertyChanged("FileName");
				}
			}
		}

		[DataMember]
		public string Md5Code
		{
			get
			{
				return this.Md5CodeField;
			}
			set
			{
				if (!object.ReferenceEquals(this.Md5CodeField, value))
				{
					this.Md5CodeField = value;
					this.RaisePropertyChanged("Md5Code");
				}
			}
		}

		[DataMember]
		public TransmissionPosition Position
		{
			get
			{
				return this.PositionField;
			}
			set
			{
				if (!this.PositionField.Equals(value))
				{
					this.PositionField = value;
					this.RaisePropertyChanged("Position");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
			if (propertyChangedEvent != null)
			{
				propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class TransmissionClient : ClientBase<ITransmission>, ITransmission
	{
		public TransmissionClient()
		{
		}

		public TransmissionClient(string endpointConfigurationName) : base(endpointConfigurationName)
		{
		}

		public TransmissionClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, new EndpointAddress(remoteAddress))
		{
		}

		public TransmissionClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
		}

		public TransmissionClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public FileTransmissionMessage UploadFile(FileTransmissionMessage msg, TransmissionAuthorization authorization)
		{
			return base.Channel.UploadFile(msg, authorization);
		}

		public FileTransmissionMessage DownloadFile(string downloadFileName, TransmissionState transmissionState, TransmissionAuthorization authorization, bool doMd5Check)
		{
			return base.Channel.DownloadFile(downloadFileName, transmissionState, authorization, doMd5Check);
		}

		public FileInfoCheckMessage GetFileInfoOnStorage(FileInfoCheckMessage fi)
		{
			return base.Channel.GetFileInfoOnStorage(fi);
		}

		public bool CheckFile(string fileFullName, string md5)
		{
			return base.Channel.CheckFile(fileFullName, md5);
		}

		public string SetTransChecker(string[] fielList)
		{
			return base.Channel.SetTransChecker(fielList);
		}

		public void SetAuthorization(string key, TransmissionAuthorization authorization)
		{
			base.Channel.SetAuthorization(key, authorization);
		}

		public bool CloseTransChecker(string key)
		{
			return base.Channel.CloseTransChecker(key);
		}

		public bool IsFileExistOnServer(string fileName)
		{
			return base.Channel.IsFileExistOnServer(fileName);
		}

		public string DoProfileUploadEnd(string profielName)
		{
			return base.Channel.DoProfileUploadEnd(profielName);
		}

		public bool RefreshDownloadTime(TransmissionAuthorization authorization)
		{
			return base.Channel.RefreshDownloadTime(authorization);
		}
	}
}
