/*
 * Saves and loads a SaveDataContainer as XML files. Save writes indented XML with no declaration
 * or namespaces and raises FailureEvent if any step throws. Load returns the container or null.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using UnityEngine;

public abstract class SaveDataController {
    public virtual event SaveDataEvent SuccessEvent;
    public virtual event SaveDataEvent FailureEvent;

    public abstract void Save(SaveDataContainer saveDataContainer, String path);
    public abstract SaveDataContainer Load(String path);

    protected void OnSuccess() {
        this.SuccessEvent();
        DebugTORDALOR.Log("OnSuccess");
    }

    protected void OnFailure() {
        this.FailureEvent();
        DebugTORDALOR.Log("OnFailure");
    }

    private static SaveDataController instance;

    public SaveDataController() {
        // The empty handlers let OnSuccess and OnFailure invoke the events even when nothing has
        // subscribed, without throwing.
        this.SuccessEvent = () => { };
        this.FailureEvent = () => { };
    }

    public static SaveDataController Instance {
        get {
            // Returns a new object on every access, so handlers added to one returned controller
            // are not present on the next one.
            instance = new SaveDataControllerDefault();

            return instance;
        }
    }
}

public class SaveDataControllerDefault : SaveDataController {
    public SaveDataControllerDefault() { }

    public override void Save(SaveDataContainer saveDataContainer, String path) {
        // A null container or an empty path makes Save return without writing anything or raising
        // either event.
        if (saveDataContainer != null && !String.IsNullOrEmpty(path)) {
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataContainer));
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(String.Empty, String.Empty);
                XmlWriterSettings settings = new XmlWriterSettings() { OmitXmlDeclaration = true, Indent = true };
                // The old file is deleted first because File.OpenWrite does not truncate. Writing
                // a shorter document over a longer one would otherwise leave old bytes at the end
                // and corrupt the XML.
                if (File.Exists(path)) {
                    File.Delete(path);
                }

                using (FileStream fileStream = File.OpenWrite(path)) {
                    using (XmlWriter writer = XmlWriter.Create(fileStream, settings)) {
                        serializer.Serialize(writer, saveDataContainer, namespaces);
                    }

                }

            } catch (Exception e) {
                Debug.LogException(e);
                OnFailure();
            }
        }
    }

    public override SaveDataContainer Load(String path) {
        // Returns null for an empty path, a missing file or a failed parse, and raises no event in
        // any of these cases.
        if (!String.IsNullOrEmpty(path) && File.Exists(path)) {
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataContainer));
                using (FileStream fileStream = File.OpenRead(path)) {
                    return serializer.Deserialize(fileStream) as SaveDataContainer;
                }
            } catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
        }
        return null;
    }
}
