/*
 * Declares a contact message contract. It holds sender name, alias, email and IP, the recipient's
 * name and email, a subject, a message, a creation date, and an optional reply target.
 */
using System;



namespace BelriTra.Core.Interfaces
{
   public  interface IContactUI
    {
        Guid Id { get; set; }
        Guid? ReplyToId { get; set; }
        string ToName { get; set; }
        string Author_Name { get; set; }
        string Author_AliasName { get; set; }
        string Author_Email { get; set; }
        string Author_IP { get; set; }
        string ToEmail { get; set; }
        string Subject { get; set; }
        string Message { get; set; }
        DateTime DateCreated { get; set; }

    }

}
