/*
 * Wraps a blob storage client for simple file storage. Every public operation first passes its
 * container name through SetContainer, which cleans the name and creates the container if it is
 * missing. It then works on one blob or on the container's listing. The only shared state is the
 * client built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Auth;
using System.IO;
using DataAccess.DAL;

namespace Core.Utilities
{
    public class AzureStorageFactory
    {
        /// <summary>
        /// Set only by the constructors and reused by every call.
        /// </summary>
        private readonly CloudBlobClient _blobClient;

        public AzureStorageFactory()
        {            
            StorageCredentials credentials = new StorageCredentials(UnitOfWork.CloudStorageUser, UnitOfWork.CloudStorageKey);
            // azurite on 127.0.0.1 stands in for Azure's blob endpoint; the account is the path's first part there.
            CloudStorageAccount storageAccount = new CloudStorageAccount(credentials, new Uri("http://127.0.0.1:10000/" + credentials.AccountName), null, null, null);
            _blobClient = storageAccount.CreateCloudBlobClient();
        }
        public AzureStorageFactory(string user, string key)
        {
            StorageCredentials credentials = new StorageCredentials(user, key);
            CloudStorageAccount storageAccount = new CloudStorageAccount(credentials, true);
            _blobClient = storageAccount.CreateCloudBlobClient();
        }

        public CloudBlobContainer SetContainer(string name)
        {
            try
            {
                // Example: " Müller  Bau " trims and lowercases to "müller  bau", becomes
                // "müller--bau", then "mueller--bau", and the hyphen passes reduce it to
                // "mueller-bau".
                name = name.Trim().ToLower().Replace(" ", "-");
                name = name.Replace("é", "e").Replace("è", "e").Replace("à", "a");
                name = name.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue");
                // Three passes collapse any run of up to eight hyphens to one; four hyphens become
                // two and then one, while a run of nine ends as two.
                name = name.Replace("--", "-").Replace("--", "-").Replace("--", "-");

                CloudBlobContainer container = _blobClient.GetContainerReference(name);
                // Every method below calls this, so even existence checks, size queries and
                // DeleteContainer create the container first when it does not exist.
                container.CreateIfNotExists();

                return container;
            }
            catch (Exception x)
            {
                // Any failure here, including a null name, is rethrown with a fixed German message
                // and the original exception kept as the inner exception.
                throw new Exception("Bitte prüfen Sie ob Uhrzeit und Datum auf dem Computer richtig eingestellt ist.", x);
            }
        }

        public bool BlobExist(string container, string blob)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            return blockBlob.Exists();
        }

        public void UploadBlob(string container, string blob, string file)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            using (FileStream fileStream = File.OpenRead(file))
            {
                // Replaces any existing blob of the same name with the file's contents; the using
                // block closes the file even if the upload fails.
                blockBlob.UploadFromStream(fileStream);
            }
        }

        public long BlobSize(string container,string blob)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            // A blob reference carries no stored properties until they are fetched, so without
            // this call Length would not reflect the blob.
            blockBlob.FetchAttributes();
            return blockBlob.Properties.Length;
        }

        public string BlobMD5(string container, string blob)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            blockBlob.FetchAttributes();
            // This is the stored Base64 hash and can be null when the blob has none.
            return blockBlob.Properties.ContentMD5;
        }

        public string[] ListBlob(string container)
        {
            List<string> blobs = new List<string>();
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            // The true argument requests a flat listing, so blobs in virtual folders come back
            // with their full path names; items of any other type are skipped.
            foreach (IListBlobItem bitem in cloudBlobContainer.ListBlobs(null, true))
            {
                CloudBlockBlob cloudBlockBlob = bitem as CloudBlockBlob;
                if (cloudBlockBlob != null)
                {
                    blobs.Add(cloudBlockBlob.Name);
                }
                else
                {
                    CloudPageBlob cloudPageBlob = bitem as CloudPageBlob;
                    if (cloudPageBlob != null)
                    {
                        blobs.Add(cloudPageBlob.Name);
                    }
                    else
                    {
                        CloudBlobDirectory cloudBlobDirectory = bitem as CloudBlobDirectory;
                        if (cloudBlobDirectory != null)
                        {
                            blobs.Add(cloudBlobDirectory.Prefix);
                        }
                    }
                }
            }
            return blobs.ToArray();
        }

        public void DownloadBlob(string container,string blob, string file)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(file)) && !Directory.Exists(Path.GetDirectoryName(file)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            }
            using (FileStream fileStream = File.Create(file))
            {
                blockBlob.DownloadToStream(fileStream);
            }
        }

        public void DeleteBlob(string container, string blob)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(blob);
            // Removes the blob together with its snapshots and does nothing when the blob does not
            // exist.
            blockBlob.DeleteIfExists(DeleteSnapshotsOption.IncludeSnapshots);
        }

        public void DeleteContainer(string container)
        {
            CloudBlobContainer cloudBlobContainer = SetContainer(container);
            cloudBlobContainer.DeleteIfExists();
        }

        public string InfoContainer(string container)
        {
            string ret = "";

            CloudBlobContainer cloudBlobContainer = SetContainer(container);

            // Each of the three queries lists the container again and counts only block blobs, so
            // page blobs add nothing to the size, date or count.
            decimal sum = (decimal) cloudBlobContainer.ListBlobs(null, true).OfType<CloudBlockBlob>()
                .Sum(b => b.Properties.Length);

            // On an empty container Max returns null, so the Last line is printed blank, while the
            // sum and the count are zero.
            DateTimeOffset? lastmodified = cloudBlobContainer.ListBlobs(null, true).OfType<CloudBlockBlob>()
                .Max(b => b.Properties.LastModified);

            int filecount = cloudBlobContainer
                .ListBlobs(null, true).OfType<CloudBlockBlob>().Count();

            ret += "Name: " + cloudBlobContainer.Name + Environment.NewLine;
            ret += "Last: " + lastmodified?.Date.ToShortDateString() + Environment.NewLine;
            ret += "Files: " + filecount.ToString() + Environment.NewLine;
            // Bytes are divided by 1000 twice and rounded to two places, so 2,534,912 bytes print
            // as 2.53 MB in the current culture's number format.
            ret += "Total: " + (Math.Round(sum / new decimal(1000) / new decimal(1000),2)).ToString() + " MB" + Environment.NewLine;


            return ret;
        }
    }
}
