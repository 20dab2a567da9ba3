using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Utilities.Xml
{
	/// <summary>
	/// Utility zur Handhabung von XML-Signaturen und Zertifikaten.
	/// </summary>
	public static class XmlSecurity
	{
		/// <summary>
		/// Erzeugt eine RSA-Signatur auf das gegebene XmlDocument-Objekt auf und hängt die
		/// Signatur an dieses an.
		/// </summary>
		/// <param name="document">Dokument, das geschützt werden soll.</param>
		/// <param name="rsaKey">Öffentlicher und privater RSA-Schlüssel in XML-Form.</param>
		public static void ApplyXmlSignatur(XmlDocument document, string rsaKey)
		{
			// nicht so schön, aber muss halt funktionieren
			RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			// The key XML must include the private part, because it is used for signing.
			RSA.FromXmlString(rsaKey);

			ApplyXmlSignatur(document, RSA);
		}
		/// <summary>
		/// Erzeugt eine RSA-Signatur auf das gegebene XmlDocument-Objekt auf und hängt die
		/// Signatur an dieses an.
		/// </summary>
		/// <param name="document">Dokument, über das die Signatur erzeugt werden soll.</param>
		/// <param name="key">RSA-Schlüsselpaar, welches zur Signatur verwendet werden soll.</param>
		public static void ApplyXmlSignatur(XmlDocument document, RSA key)
		{
			// The signature is appended to the document element afterwards, so the document must
			// have a root element.
			SignedXml signedXml = new SignedXml(document);			
			signedXml.SigningKey = key;

			Reference reference = new Reference();
			// An empty URI references the whole document. The enveloped transform excludes the
			// Signature element from the digest, so appending it afterwards does not invalidate
			// the signature.
			reference.Uri = "";

			// Add an enveloped signature transformation to the reference.
			reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());			
			
			// Add the reference to the SignedXml object.
			signedXml.AddReference(reference);
			
			// Compute the signature.
			signedXml.ComputeSignature();

			// Get the XML representation of the signature and save
			// it to an XmlElement object.
			XmlElement xmlSignature = signedXml.GetXml();
			
			// Append the element to the XML document.
			document.DocumentElement.AppendChild(document.ImportNode(xmlSignature, true));
		}

		/// <summary>
		/// Prüft eine RSA-Signatur auf das gegebene XmlDocument-Objekt.
		/// </summary>
		/// <param name="document">Zu überprüfendes Dokument.</param>
		/// <param name="rsaKey">Öffentlicher und privater RSA-Schlüssel in XML-Form.</param>
		public static bool ValidateXmlSignature(XmlDocument document, string rsaKey)
		{
			// nicht so schön, aber muss halt funktionieren
			RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			// Verifying only needs the public part of the key, although a full key pair is
			// accepted as well.
			RSA.FromXmlString(rsaKey);

			return ValidateXmlSignature(document, RSA);
		}
		/// <summary>
		/// Prüft eine RSA-Signatur auf das gegebene XmlDocument-Objekt.
		/// </summary>
		/// <param name="document">Zu überprüfendes Dokument.</param>
		/// <param name="key">RSA-Schlüsselpaar, welches zur Signatur verwendet wurde.</param>
		public static bool ValidateXmlSignature(XmlDocument document, RSA key)
		{
			SignedXml signedXml = new SignedXml(document);
			// Elements are matched by the qualified name "Signature". Zero signatures or several
			// signatures both count as invalid.
			XmlNodeList nodeList = document.GetElementsByTagName("Signature");
			// The document is invalid unless exactly one signature was found.
			if (nodeList.Count != 1)
			{
				return false;
			}
            
			// Load the signature node.
			signedXml.LoadXml((XmlElement)nodeList[0]);

			// Check the signature and return the result.
			return signedXml.CheckSignature(key);
		}
	}
}
