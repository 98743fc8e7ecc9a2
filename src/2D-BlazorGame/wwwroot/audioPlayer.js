// one looping <audio> per music file; a file the browser refuses to play before the player's first key press starts on it
window.audioPlayer = {
    tracks: {},
    loop(file, volume) {
        const audio = this.tracks[file] ??= new Audio(file);
        audio.loop = true;
        audio.volume = volume;
        audio.wanted = true;
        audio.play().catch(() => document.addEventListener("keydown", () => audio.wanted && audio.play(), { once: true }));
    },
    stop(file) {
        const audio = this.tracks[file];
        if (audio) {
            audio.wanted = false;
            audio.pause();
        }
    }
};
