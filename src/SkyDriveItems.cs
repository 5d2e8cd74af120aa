using System;

/// <summary>
/// Represents a file or folder, used as a return type for SkyDrive methods that
/// return folder contents.
/// </summary>
public class SkyDriveItem
{
	/// <summary>
	/// This is the base type. Callers test for SkyDriveFolder or SkyDriveFile to tell items apart.
	/// </summary>
	public SkyDriveItem()
	{
	}

    /// <summary>
    /// The display name of the file or folder.
    /// </summary>
    public string Name { get; set; }
}

/// <summary>
/// Represents a file.
/// </summary>
public class SkyDriveFile : SkyDriveItem
{
	public SkyDriveFile()
	{
        
	}

    /// <summary>
    /// The length in bytes of the file.
    /// </summary>
    public long Length { get; set; }

    /// <summary>
    /// The date when the file was last modified.
    /// </summary>
    public DateTime Modified { get; set; }
}

/// <summary>
/// Represents a folder.
/// </summary>
public class SkyDriveFolder : SkyDriveItem
{
    /// <summary>
    /// Only folders carry a url. Files hold a length and a modified time instead.
    /// </summary>
    public SkyDriveFolder()
    {
        
    }

    /// <summary>
    /// The Webdav url of the folder.
    /// </summary>
    public string WebDAVUrl { get; set; }
}
