/*
 * Holds the mail array in a process-wide singleton that MailGrid reads to build its cells.
 */
using UnityEngine;
using Singleton;

public class MailBox : SingletonWithoutMono<MailBox> {

    public MasterData.WASObject_Mail[] Mails;
}
