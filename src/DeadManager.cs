/*
 * Ends the battle when a collider tagged Enemy enters this trigger. Every enemy is flagged dead,
 * its collider and movement components are disabled, and the battle UI is hidden. The method then
 * sets "Battle" to 0 and loads the scene named by nextScene after five seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class DeadManager : MonoBehaviour
{
    public string nextScene;
    GameObject[] UiBattle;
    void OnTriggerEnter2D(Collider2D other)
    {
        // The search runs on every trigger entry, but its result is used only when the entering
        // collider is tagged Enemy.
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if (other.tag == "Enemy")
        {
            //stop enemy
            for (int i = 0; i < Enemies.Length; i++)
            {
                // Unlike the settings menu, this code leaves EnemyController enabled and flags it
                // dead instead.
                Enemies[i].GetComponent<EnemyController>().dead = true;
                Enemies[i].GetComponent<Collider2D>().enabled = false;
                if (Enemies[i].GetComponent<PathFollow>() != null)
                {
                    Enemies[i].GetComponent<PathFollow>().enabled = false;
                }
                if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null)
                {
                    Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
                }
                if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null)
                {
                    Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = false;
                }
                if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
                {
                    Enemies[i].GetComponent<EnemyRockBreaker>().enabled = false;
                }
                if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null)
                {
                    Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = false;
                }
                if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null)
                {
                    Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = false;
                }
            }

            StartCoroutine(DeadDelay());
            // Disabling this collider stops later enemies from triggering again and starting a
            // second delay; the coroutine already started keeps running.
            GetComponent<Collider2D>().enabled = false;

            // Only active objects tagged Battle UI are found, so UI that is already hidden is
            // skipped.
            UiBattle = GameObject.FindGameObjectsWithTag("Battle UI");
            for (int i = 0; i < UiBattle.Length; i++)
            {
                UiBattle[i].gameObject.SetActive(false);
            }

            PlayerPrefs.SetInt("Battle", 0);
        }

    }

    /// <summary>
    /// Runs on this component, so deactivating this GameObject before five seconds pass would stop
    /// the scene load.
    /// </summary>
    IEnumerator DeadDelay()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(nextScene);
    }
}
