namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Raised before an actor runs; setting IsCancel on the arguments stops the run.
    /// </summary>
    public delegate void BeforeActorRunEventHandler(object sender, RunEventArgs e);

    /// <summary>
    /// Raised after an actor has run.
    /// </summary>
    public delegate void ActorRunEventHandler(object sender, RunEventArgs e);
}
