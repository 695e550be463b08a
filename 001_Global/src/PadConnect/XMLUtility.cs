/*
 * Keeps the document queue in XML files on disk: a "documents" root holds one "document" entry per
 * queued file, with DocID, DocStatus, DocPath, DocEmail and DocSigns children. Every method except
 * the two creators loads the whole file, works on it in memory and, when it writes, saves it back
 * to the same path, so nothing is cached between calls. Lookups pair children by position,
 * treating the i-th DocID, DocStatus, DocPath and DocEmail in the whole file as belonging to the
 * i-th document. That holds only while every entry has exactly one of each child.
 * CreateStatusTable or CreateXMLFollowedFile must make the file first, since every other method
 * throws when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

namespace PadConnect
{
    public class XMLUtility
    {
        public XMLUtility()
        {

        }

        public static void CreateStatusTable(string filepath)
        {
            // Writes a UTF-32 file whose root is an empty "documents" element, overwriting any
            // file already at the path. WriteEndDocument closes the still-open root.
            XmlTextWriter tWriter = new XmlTextWriter(filepath, Encoding.UTF32);
            tWriter.WriteStartDocument();
            tWriter.WriteStartElement("documents");

            tWriter.WriteEndDocument();
            tWriter.Close();
        }

        /// <summary>
        /// Works like CreateStatusTable but writes a single empty "document" root, the shape
        /// AppendDocument fills in place when bSingle is set.
        /// </summary>
        public static void CreateXMLFollowedFile(string filepath)
        {
            XmlTextWriter tWriter = new XmlTextWriter(filepath, Encoding.UTF32);
            tWriter.WriteStartDocument();
            tWriter.WriteStartElement("document");

            tWriter.WriteEndDocument();
            tWriter.Close();
        }


        /// <summary>
        /// Replaces the DocPath of every entry equal to sOldPath, not just the first one. The file
        /// is written only when something changed, and the result is true whether or not any entry
        /// matched.
        /// </summary>
        public static bool RenamePath(string filepath, string sOldPath, string sNewPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            // The stream is closed in finally so the file handle is released before Save reopens
            // the same path for writing.
            try { xmldoc.Load(file); } finally { file.Close(); }
            bool bChanged = false;

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocPath = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];

                if (DocPath.InnerText == sOldPath)
                {
                    DocPath.InnerText = sNewPath;
                    bChanged = true;
                }
            }

            if (bChanged)
            {
                xmldoc.Save(filepath);
            }

            return true;
        }

        /// <summary>
        /// Removes every entry whose DocPath equals docPath, locating each one by its DocID through
        /// XPath, then saves the file even if nothing was removed.
        /// </summary>
        public static bool DeleteStatusByPath(string filepath, string docPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(filepath);

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocPath = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];

                if (DocPath.InnerText == docPath)
                {
                    XmlElement DocID = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                    string pid = DocID.InnerText;
                    // Selects the first document whose DocID child equals pid, so the removed
                    // element is found by ID rather than by the index i.
                    string xpath = "/documents/document[DocID=" + pid + "]";
                    XmlElement docElement = (XmlElement)xmldoc.SelectSingleNode(xpath);

                    if (docElement != null)
                    {
                        XmlNode parent = docElement.ParentNode;
                        parent.RemoveChild(docElement);
                        // GetElementsByTagName returns live lists, so after a removal the later
                        // entries shift down one index and the count drops. Stepping i back
                        // re-checks the entry that moved into slot i.
                        i--;
                    }
                }
            }

            string s = xmldoc.OuterXml;
            xmldoc.Save(filepath);

            return true;
        }

        /// <summary>
        /// Removes the first entry whose DocID equals docID and saves only in that case. A missing
        /// ID leaves the file untouched, and the result is true either way.
        /// </summary>
        public static bool DeleteStatus(string filepath, string docID)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(filepath);
            string xpath = "/documents/document[DocID=" + docID + "]";
            XmlElement docElement = (XmlElement)xmldoc.SelectSingleNode(xpath);

            if(docElement != null)
            {
                XmlNode parent = docElement.ParentNode;
                parent.RemoveChild(docElement);
                string s = xmldoc.OuterXml;
                xmldoc.Save(filepath);
            }

            return true;
        }

        /// <summary>
        /// With bSingle false, builds a new "document" entry and appends it under the root. With
        /// bSingle true, fills the first existing "document" element in place, as in a file made by
        /// CreateXMLFollowedFile, and adds no new element. The email always starts empty.
        /// </summary>
        public static void AppendDocument(string filepath, Doc doc, bool bSingle = false)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlElement doc_element = null;

            if (!bSingle)
            {
                doc_element = xmldoc.CreateElement("document");
            }
            else
            {
                // If the file has no "document" element, the indexer yields null and the first
                // AppendChild on doc_element throws NullReferenceException.
                doc_element = (XmlElement)xmldoc.GetElementsByTagName("document")[0];
            }

            XmlElement id_element = xmldoc.CreateElement("DocID");
            XmlElement status_element = xmldoc.CreateElement("DocStatus");
            XmlElement path_element = xmldoc.CreateElement("DocPath");
            XmlElement email_element = xmldoc.CreateElement("DocEmail");
            XmlElement signs_element = xmldoc.CreateElement("DocSigns");

            XmlText id_text = xmldoc.CreateTextNode(doc.DocID.ToString());
            XmlText status_text = xmldoc.CreateTextNode(doc.State.ToString());
            XmlText path_text = xmldoc.CreateTextNode(doc.DocPath);
            XmlText email_text = xmldoc.CreateTextNode("");

            List<Sign> signs = doc.Signs;
            int count = 0;

            // Each sign becomes a "Sign" element whose text is its zero-based position. Its
            // attributes are written in the order Mandatory, Top, Left, Width, Height, Page.
            // GetDocs reads them back by that position, so the order must not change.
            foreach (Sign s in signs)
            {
                XmlElement sign_element = xmldoc.CreateElement("Sign");
                XmlText count_text = xmldoc.CreateTextNode(count.ToString());
                sign_element.AppendChild(count_text);

                XmlAttribute sm_att = xmldoc.CreateAttribute("Mandatory");
                sm_att.Value = s.Mandatory.ToString();
                sign_element.Attributes.Append(sm_att);

                XmlAttribute stop_att = xmldoc.CreateAttribute("Top");
                stop_att.Value = s.Top.ToString();
                sign_element.Attributes.Append(stop_att);

                XmlAttribute sleft_att = xmldoc.CreateAttribute("Left");
                sleft_att.Value = s.Left.ToString();
                sign_element.Attributes.Append(sleft_att);

                XmlAttribute swidth_att = xmldoc.CreateAttribute("Width");
                swidth_att.Value = s.Width.ToString();
                sign_element.Attributes.Append(swidth_att);

                XmlAttribute sheight_att = xmldoc.CreateAttribute("Height");
                sheight_att.Value = s.Height.ToString();
                sign_element.Attributes.Append(sheight_att);

                XmlAttribute spage_att = xmldoc.CreateAttribute("Page");
                spage_att.Value = s.Page.ToString();
                sign_element.Attributes.Append(spage_att);

                signs_element.AppendChild(sign_element);

                count++;
            }

            id_element.AppendChild(id_text);
            status_element.AppendChild(status_text);
            path_element.AppendChild(path_text);
            email_element.AppendChild(email_text);
            
            doc_element.AppendChild(id_element);
            doc_element.AppendChild(status_element);
            doc_element.AppendChild(path_element);
            doc_element.AppendChild(email_element);
            doc_element.AppendChild(signs_element);

            // In single mode the element is already in the tree, so it is not appended a second
            // time.
            if (!bSingle)
            {
                xmldoc.DocumentElement.AppendChild(doc_element);
            }

            xmldoc.Save(filepath);
        }

        /// <summary>
        /// Appends an entry built from string values, with an empty email and an empty DocSigns
        /// element, so GetDocs reads it back with no signs.
        /// </summary>
        public static void WriteStatus(string filepath, string DocID, string DocStatus, string DocPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }
            
            XmlElement doc_element = xmldoc.CreateElement("document");
            XmlElement id_element = xmldoc.CreateElement("DocID");
            XmlElement status_element = xmldoc.CreateElement("DocStatus");
            XmlElement path_element = xmldoc.CreateElement("DocPath");
            XmlElement signs_element = xmldoc.CreateElement("DocSigns");
            XmlElement email_element = xmldoc.CreateElement("DocEmail");

            

            XmlText id_text = xmldoc.CreateTextNode(DocID);
            XmlText status_text = xmldoc.CreateTextNode(DocStatus);
            XmlText path_text = xmldoc.CreateTextNode(DocPath);
            XmlText email_text = xmldoc.CreateTextNode("");
            XmlText signs_text = xmldoc.CreateTextNode("Signs");
            
            id_element.AppendChild(id_text);
            status_element.AppendChild(status_text);
            path_element.AppendChild(path_text);
            email_element.AppendChild(email_text);

            doc_element.AppendChild(id_element);
            doc_element.AppendChild(status_element);
            doc_element.AppendChild(path_element);
            doc_element.AppendChild(email_element);
            doc_element.AppendChild(signs_element);

            xmldoc.DocumentElement.AppendChild(doc_element);

            xmldoc.Save(filepath);
        }

        /// <summary>
        /// Reads the status file to see if the document has already been added to the queue
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="docPath"></param>
        /// <returns></returns>
        public static bool IsDocInQueue(string filepath, string docPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            // Matches by exact, case-sensitive path and returns at the first hit; an empty queue
            // gives false.
            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocPath = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];

                if (DocPath.InnerText == docPath)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Updates only the first entry whose DocID and DocPath both match, and saves only if one
        /// did. The result is always true.
        /// </summary>
        public static bool ChangeStatus(string filepath, string docID, string docStatus, string docPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }
            bool bChanged = false;

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocID = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                XmlElement DocStatus = (XmlElement)xmldoc.GetElementsByTagName("DocStatus")[i];
                XmlElement DocPath = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];

                if (DocID.InnerText == docID && DocPath.InnerText == docPath)
                {
                    DocStatus.InnerText = docStatus;
                    bChanged = true;
                    break;
                }
            }

            if (bChanged)
            {
                xmldoc.Save(filepath);
            }

            return true;
        }

        /// <summary>
        /// Sets the email of the first entry with the given DocID only; later entries with the same
        /// ID keep theirs. The file is saved only on a match.
        /// </summary>
        public static bool AddEmail(string filepath, string docID, string sEmail)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }
            bool bChanged = false;

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocID = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];

                if (DocID.InnerText == docID)
                {
                    XmlElement Email = (XmlElement)xmldoc.GetElementsByTagName("DocEmail")[i];
                    Email.InnerText = sEmail;
                    bChanged = true;
                    break;
                }
            }

            if (bChanged)
            {
                xmldoc.Save(filepath);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds a Doc for each entry, parsing DocID as a 64-bit integer and DocStatus as a
        /// 32-bit integer. Non-numeric text makes Convert throw FormatException, and no partial
        /// list is returned.
        /// </summary>
        public static List<Doc> GetDocs(string filepath)
        {
            List<Doc> list = new List<Doc>();
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                Doc doc = new Doc(Convert.ToInt64(xmldoc.GetElementsByTagName("DocID")[i].InnerText), xmldoc.GetElementsByTagName("DocPath")[i].InnerText);
                doc.State = Convert.ToInt32(xmldoc.GetElementsByTagName("DocStatus")[i].InnerText);

                XmlNodeList signsNode = xmldoc.GetElementsByTagName("DocSigns");
                // Each child of this entry's DocSigns is one sign, so an empty DocSigns, as
                // written by WriteStatus, yields none.
                signsNode = signsNode[i].ChildNodes;

                for (int j = 0; j < signsNode.Count; j++)
                {
                    XmlNode signNode = signsNode[j];
                    XmlAttributeCollection attlist = signNode.Attributes;

                    // Attributes are read by position, not by name, matching the order
                    // AppendDocument writes: index 1 is Top and index 2 is Left. They are then
                    // passed to Sign as left, top, width, height, page, mandatory.
                    bool mandatory = Convert.ToBoolean(attlist[0].Value);
                    int top = Convert.ToInt32(attlist[1].Value);
                    int left = Convert.ToInt32(attlist[2].Value);
                    int width = Convert.ToInt32(attlist[3].Value);
                    int height = Convert.ToInt32(attlist[4].Value);
                    int page = Convert.ToInt32(attlist[5].Value);

                    Sign sign = new Sign(left, top, width, height, page, mandatory);

                    doc.Signs.Add(sign);
                }

                list.Add(doc);
            }

            return list;
        }

        /// <summary>
        /// Takes the first entry whose status is "1001" or equals status, filling docID and docPath
        /// from it. When none matches, it returns false and leaves both refs as the caller passed
        /// them.
        /// </summary>
        public static bool GetSignedDocInfo(string filepath, string status, ref string docID, ref string docPath)
        {
            bool bGot = false;
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement DocStatus = (XmlElement)xmldoc.GetElementsByTagName("DocStatus")[i];

                if (DocStatus.InnerText == "1001" || DocStatus.InnerText == status)
                {
                    XmlElement DocPath = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];
                    XmlElement DocID = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                    docPath = DocPath.InnerText;
                    docID = DocID.InnerText;
                    bGot = true;
                    break;
                }
            }

            return bGot;
        }

        /// <summary>
        /// Read Email of the document
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="DocID"></param>
        /// <returns></returns>
        public static string ReadEmail(string filepath, string DocID)
        {
            // Stays empty when no entry has the given DocID.
            string email = "";
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement id = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                if (id.InnerText == DocID)
                {
                    XmlElement email_element = (XmlElement)xmldoc.GetElementsByTagName("DocEmail")[i];
                    email = email_element.InnerText;
                    break;
                }
            }

            return email;
        }

        /// <summary>
        /// Read Document's status
        /// </summary>
        /// <param name="DocID"></param>
        /// <returns></returns>
        public static string ReadStatus(string filepath, string DocID)
        {
            // "1006" is the value returned when no entry has the given DocID.
            string status = "1006";
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement id = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                XmlElement status_element = (XmlElement)xmldoc.GetElementsByTagName("DocStatus")[i];

                if (id.InnerText == DocID)
                {
                    status = status_element.InnerText;
                    break;
                }
            }

            return status;
        }

        /// <summary>
        /// Read Document's path
        /// </summary>
        /// <param name="DocID"></param>
        /// <returns></returns>
        public static string ReadDocPath(string filepath, string DocID)
        {
            // Stays empty when no entry has the given DocID.
            string path = "";
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement id = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                XmlElement path_element = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];

                if (id.InnerText == DocID)
                {
                    path = path_element.InnerText;
                    break;
                }
            }

            return path;
        }

        /// <summary>
        /// Read Document's status and path from DocID
        /// </summary>
        /// <param name="DocID"></param>
        /// <param name="DocStatus"></param>
        /// <param name="DocPath"></param>
        public static void ReadDocInfo(string filepath, string DocID, ref string DocStatus, ref string DocPath)
        {
            XmlDocument xmldoc = new XmlDocument();
            FileStream file = new FileStream(filepath, FileMode.Open);
            try { xmldoc.Load(file); } finally { file.Close(); }

            XmlNodeList fileNodeList = xmldoc.GetElementsByTagName("document");

            // When no entry matches, DocStatus and DocPath keep the values the caller passed in,
            // so callers should preset them.
            for (int i = 0; i < fileNodeList.Count; i++)
            {
                XmlElement id = (XmlElement)xmldoc.GetElementsByTagName("DocID")[i];
                XmlElement path = (XmlElement)xmldoc.GetElementsByTagName("DocPath")[i];
                XmlElement status = (XmlElement)xmldoc.GetElementsByTagName("DocStatus")[i];
                if (id.InnerText == DocID)
                {
                    DocPath = path.InnerText;
                    DocStatus = status.InnerText;

                    break;
                }
            }
        }
    }
}
