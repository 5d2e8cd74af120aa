using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Mitano.Controls
{
    /// <summary>
    /// Abstract of our settings component model
    /// </summary>
    [Serializable]
    public abstract class AppBase : MarshalByRefObject, ICloneable, IAppBuildable
    {
        #region "Private"

        private AppBase copy;
        
        #endregion

        [XmlIgnore]
        public bool IsCache
        {
            get;
            set;
        }

        #region "Public"

        /// <summary>
        /// Copies settings into Destination.
        /// If no Destination is given, a new cached instance of the current type is created.
        /// </summary>
        /// <param name="Destination">Start from here, instead of creating a new object</param>
        /// <returns>If Destination is provided, return it</returns>
       
        public virtual AppBase CopyTo(AppBase Destination)
        {
            // The base copies nothing; subclasses copy their settings after calling it. A new
            // instance needs a public parameterless constructor and is marked IsCache.
            if (Destination == null)
            {
                Destination = (AppBase)Activator.CreateInstance(this.GetType());
                Destination.IsCache = true;
            }
            
            return Destination;
        }

        public void BeginEdit()
        {
            // A fresh snapshot on each call; a second BeginEdit replaces the first.
            copy = CopyTo(null);
        }

        public void CancelEdit()
        {
            // Writes the snapshot back; after this, or after EndEdit, a further CancelEdit does
            // nothing.
            if (copy != null)
                copy.CopyTo(this);
            copy = null;
        }

        public void EndEdit()
        {
            copy = null;
        }

        public object Clone()
        {
            return CloneObject(this);
        }

        public static object CloneObject(object obj)
        {
            // Deep copy through BinaryFormatter: every object reached must be serializable, and
            // fields that CopyTo skips are copied too.
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter BF = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
                BF.Serialize(ms, obj);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return BF.Deserialize(ms);
            }
        }

        public virtual void BuildCompleted(bool IsNew)
        {
            //Base class
        }

        #endregion//Public
    }
}
