/*
 * Signs a PDF by writing a copy next to the source with "_sign" added before the extension. Sign
 * reads the source's certification state and prepares the appearance and signature dictionary. It
 * reserves a placeholder sized from the chain, timestamp, CRLs and OCSP data, then digests every
 * byte outside the placeholder. It builds a detached PKCS#7 signature over that digest and writes
 * it, zero-padded, into the reserved space. The CertText argument supplies the key, chain, digest
 * algorithm, optional provider, timestamp client and revocation data.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using System.Collections.Generic;
using System.IO;
using valvivex.clickbox.UI.Controls;
using Org.BouncyCastle.X509;

namespace valvivex.clickbox.Tools {
	class SignPdf {
		private string fileNamePDF;
		public string outputFile { get; private set; }
		public SignPdf(string pdfFile) {
			this.fileNamePDF = pdfFile;
		}


		// https://github.com/itext/itextsharp/blob/develop/itextsharp/text/pdf/PdfSignatureAppearance.java
		// iTextSharp src/text/pdf/PdfSignatureAppearance.cs

		internal void Sign(valvivex.clickbox.UI.Controls.CertText myCert, bool crlAdd) {
			// For C:\docs\a.pdf the output is C:\docs\a_sign.pdf; FileMode.Create overwrites an
			// existing file of that name.
			outputFile = Path.Combine(Path.GetDirectoryName(fileNamePDF), Path.GetFileNameWithoutExtension(fileNamePDF) + "_sign" + Path.GetExtension(fileNamePDF));
			using (FileStream fos = new FileStream(outputFile, FileMode.Create, FileAccess.Write)) {
				// Only the test that chooses the certification level reads this flag; it drops
				// from 3 to NOT_CERTIFIED when the source is already certified at a level that
				// still allows changes.
				int permissions = 3;
				PdfReader reader = new PdfReader(fileNamePDF);

				int certificationLevel = reader.GetCertificationLevel();
				// A document certified with no changes allowed cannot take a signature at all, so
				// signing stops with an ApplicationException before any PDF content is written.
				if (certificationLevel == PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED) {
					throw new System.ApplicationException("Elektronický podpis nelze vložit do dokumentu.\r\nNelze elektronicky podepsat z důvodů certifikace podepisovaného dokumentu.");
				} else if (certificationLevel > PdfSignatureAppearance.NOT_CERTIFIED) {
					permissions = PdfSignatureAppearance.NOT_CERTIFIED;
				}

				// The final true appends the signature as an incremental update, so the existing
				// revision and any earlier signatures are kept; '\0' keeps the source PDF version.
				PdfStamper stp = PdfStamper.CreateSignature(reader, fos, '\0', null, true);
				PdfSignatureAppearance sap = stp.SignatureAppearance;
				sap.SetCrypto(myCert.Akp, myCert.Chain, null, PdfSignatureAppearance.WincerSigned);

				sap.SignDate = System.DateTime.Now;
				sap.Reason = "Document Seal"; // Document seal
				sap.Contact = "";
				sap.Location = "CZ";
				sap.Acro6Layers = true;
				sap.Image = null;

				// An uncertified source gets a certifying signature that still allows form filling
				// and annotations; an already certified one gets an ordinary approval signature.
				if (permissions == 3) {
					sap.CertificationLevel = PdfSignatureAppearance.CERTIFIED_FORM_FILLING_AND_ANNOTATIONS;
				} else {
					sap.CertificationLevel = PdfSignatureAppearance.NOT_CERTIFIED;
				}
				sap.Render = PdfSignatureAppearance.SignatureRender.NameAndDescription;

				// The dictionary declares a detached PKCS#7 under the Adobe.PPKLite filter, and
				// its name is the CN of the first certificate in the chain.
				PdfSignature dic = new PdfSignature(PdfName.AdobePpklite, PdfName.AdbePkcs7Detached);
				dic.Date = new PdfDate(sap.SignDate);
				dic.Name = PdfPkcs7.GetSubjectFields(myCert.Chain[0]).GetField("CN");
				if (sap.Reason != null) dic.Reason = sap.Reason;
				if (sap.Location != null) dic.Location = sap.Location;
				if (sap.Contact != null) dic.Contact = sap.Contact;

				sap.CryptoDictionary = dic;


				int csize = 0;
				object[] crlBytes = null;
				// Each CRL that is not equal to one already collected is added once and its
				// LongCrl counted into the reserved size, so a repeated CRL is neither embedded
				// nor counted twice.
				if (crlAdd && myCert.CRLs.Count > 0) {
					List<X509Crl> cols = new List<X509Crl>();
					foreach (CrlInfo col in myCert.CRLs) {
						if (!cols.Contains(col.X509Crl)) {
							cols.Add(col.X509Crl);
							csize += col.LongCrl;
						}
					}
					crlBytes = cols.ToArray();
				}

				// Example: a three-certificate chain without a timestamp gives 3*2000+4000 = 10000
				// bytes, while a single certificate gives 6000, which is raised to the 8000 floor.
				// A timestamp client adds 2000 plus its token estimate under a 12000 floor, and
				// CRL and OCSP sizes are added after either floor.
				int estimatedSize = 0;
				estimatedSize += myCert.Chain.Length * 2000;
				estimatedSize += 4000;
				if (myCert.Tsc == null) {
					if (estimatedSize < 8000) estimatedSize = 8000;
				} else {
					estimatedSize += 2000;
					estimatedSize += myCert.Tsc.GetTokenSizeEstimate();
					if (estimatedSize < 12000) estimatedSize = 12000;
				}

				estimatedSize += csize;
				if(myCert.Ocsp!=null) estimatedSize += myCert.Ocsp.Length;

				System.util.NullValueDictionary<PdfName, int> exc = new System.util.NullValueDictionary<PdfName, int>();
				// The placeholder holds the signature as hex, two characters per byte, plus the
				// two angle brackets of the hex string, so 10000 bytes reserve 20002 characters.
				exc[PdfName.Contents] = estimatedSize * 2 + 2;
				// PreClose writes the document with the Contents gap left open; RangeStream can
				// only be read after it, and Close must follow to fill the gap.
				sap.PreClose(exc);

				Org.BouncyCastle.Crypto.IDigest messageDigest = DigestUtilities.GetDigest(myCert.SignatureAlgorithm);

				// The range stream yields the whole output except the placeholder, and the loop
				// feeds it to the digest in 8 KB blocks.
				System.IO.Stream inputStream = sap.RangeStream;
				byte[] buf = new byte[8192];

				int i;
				while ((i = inputStream.Read(buf, 0, buf.Length)) > 0) {
					messageDigest.BlockUpdate(buf, 0, i);
				}
				
				byte[] hash = new byte[messageDigest.GetDigestSize()];
				messageDigest.DoFinal(hash, 0);

				PdfPkcs7 sign;
				// Without a provider the PKCS#7 object signs with the private key itself; with
				// one, it is built without a key and receives the digest through
				// SetExternalDigest.
				if (myCert.Provider == null) {
					sign = new PdfPkcs7(myCert.Akp, myCert.Chain, crlBytes, myCert.SignatureAlgorithm, false);
				} else {
					sign = new PdfPkcs7(null, myCert.Chain, crlBytes, myCert.SignatureAlgorithm, true);
					sign.SetExternalDigest(new byte[256], hash, "RSA");
				}

				// The authenticated attributes cover the digest, signing time and OCSP response;
				// GetEncodedPkcs7 gets the same hash, time and OCSP so the encoded attributes
				// match the ones passed to Update.
				byte[] authenticatedAttributes = PdfPkcs7.GetAuthenticatedAttributeBytes(hash, sap.SignDate, myCert.Ocsp);
				sign.Update(authenticatedAttributes, 0, authenticatedAttributes.Length);
				byte[] encodedSign = sign.GetEncodedPkcs7(hash, sap.SignDate, myCert.Tsc, myCert.Ocsp);

				// The encoded signature's length is checked against the reservation before it is
				// copied into the placeholder.
				if (estimatedSize + 2 < encodedSign.Length) {
					throw new System.ApplicationException("Externí podpis se nepodařil vložit do dokumentu.\nPodpis je delší než vyhražené místo v PDF souboru.");
				}

				// Unused trailing bytes stay zero, so the written value fills the placeholder at
				// exactly the size PreClose reserved.
				byte[] paddedSig = new byte[estimatedSize];
				System.Array.Copy(encodedSign, 0, paddedSig, 0, encodedSign.Length);

				PdfDictionary signatureContents = new PdfDictionary();
				signatureContents.Put(PdfName.Contents, new PdfString(paddedSig).SetHexWriting(true));
				sap.Close(signatureContents);

				reader.Close();
			}

		}
	}
}
